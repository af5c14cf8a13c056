/*
 * Records one entry of the player's journey as plain get/set properties; the full constructor
 * takes the scenario time from the caller and stamps the real time from the local clock.
 */
using System;

namespace ZenneNexPCommon.Application.Context
{
	/// <summary>
	/// One step of the player's journey (a location or item visited, an action done, a report
	/// submitted), written into the user log.
	/// </summary>
	public class Step
	{
		private string objectType;
		private string objectId;
		private string objectName;
		private DateTime scenarioTime;
		private DateTime realTime;
		private int cost;
		private int minutes;

		/// <summary>
		/// Leaves every field at its default (null strings, DateTime.MinValue, zero) for callers
		/// that set the properties one by one.
		/// </summary>
		public Step()
		{
		}

		public Step(string objectType, string objectId, string objectName, DateTime scenarioTime, int cost, int minutes)
		{
			this.objectType = objectType;
			this.objectId = objectId;
			this.objectName = objectName;
			this.scenarioTime = scenarioTime;
			this.realTime = DateTime.Now;
			// ScenarioTracker passes the action's cost and minutes here, and 0 for both on every
			// other kind of step.
			this.cost = cost;
			this.minutes = minutes;
		}

		public string ObjectType
		{
			get { return objectType; }
			set { objectType = value; }
		}

		public string ObjectId
		{
			get { return objectId; }
			set { objectId = value; }
		}

		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public DateTime ScenarioTime
		{
			get { return scenarioTime; }
			set { scenarioTime = value; }
		}

		public DateTime RealTime
		{
			get { return realTime; }
			set { realTime = value; }
		}

		public int Cost
		{
			get { return cost; }
			set { cost = value; }
		}

		public int Minutes
		{
			get { return minutes; }
			set { minutes = value; }
		}
	}
}
