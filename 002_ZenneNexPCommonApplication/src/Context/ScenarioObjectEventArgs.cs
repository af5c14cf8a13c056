using System;
using ZenneNexPCommon.Application.Core;

namespace ZenneNexPCommon.Application.Context
{
	/// <summary>
	/// Carries the scenario object that is about to become current.
	/// </summary>
	public class ScenarioObjectEventArgs : EventArgs
	{
		private ScenarioDataObject changedObject;

		public ScenarioObjectEventArgs(ScenarioDataObject changed)
		{
			this.changedObject = changed;
		}

		public ScenarioDataObject ChangedObject
		{
			get { return this.changedObject; }
		}
	}
}
