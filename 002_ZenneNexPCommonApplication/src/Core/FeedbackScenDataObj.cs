using System;
using System.Collections;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Summary description for FeedbackScenDataObj.
	/// </summary>
	public abstract class FeedbackScenDataObj : ScenarioDataObject
	{
		#region Constants
		// attribute stuff:
		public const string AttribKey_FeedbackIfDone = "feedbackIfDone";
		public const string AttribKey_FeedbackIfNotDone = "feedbackIfNotDone";
		#endregion

		#region Events

		public string FeedbackIfDone
		{
			get
			{
				// Objects built from a hashtable may lack this key; the getter then stores and
				// returns "".
				if ( null == Attributes[ AttribKey_FeedbackIfDone ] ) { Attributes[ AttribKey_FeedbackIfDone ] = ""; }
				return Attributes[ AttribKey_FeedbackIfDone ].ToString();
			}
			set
			{
				Attributes[ AttribKey_FeedbackIfDone ] = value; 
				// Raised on every set, even when the value is unchanged.
				if( null != FeedbackIfDoneChanged )
					FeedbackIfDoneChanged( this, EventArgs.Empty );
			}
		}
		
		public string FeedbackIfNotDone
		{
			get
			{
				// As above, a missing key is stored as "" by the getter.
				if ( null == Attributes[ AttribKey_FeedbackIfNotDone ] ) { Attributes[ AttribKey_FeedbackIfNotDone ] = ""; }
				return Attributes[ AttribKey_FeedbackIfNotDone ].ToString();
			}
			set
			{
				Attributes[ AttribKey_FeedbackIfNotDone ] = value; 
				if( null != FeedbackIfNotDoneChanged )
					FeedbackIfNotDoneChanged( this, EventArgs.Empty );
			}
		}

		public event EventHandler FeedbackIfDoneChanged;
		public event EventHandler FeedbackIfNotDoneChanged;
		#endregion

		/// <summary>
		/// Default constructor to create a new, empty object of this type.
		/// </summary>
		public FeedbackScenDataObj()
		{
			// The hashtable constructor adds no defaults; the getters fill in missing keys.
			Attributes.Add( AttribKey_FeedbackIfDone, "" );
			Attributes.Add( AttribKey_FeedbackIfNotDone, "" );
		}

		/// <summary>
		/// Constructor that uses a HashTable of values to create a data object
		/// complete with attributes.
		/// </summary>
		/// <param name="attribs">The HashTable that contains name/value 
		/// pairs that constitute the attributes of the data object to create.</param>
		public FeedbackScenDataObj( Hashtable attribs )
			: base( attribs )
		{
		}
	}
}
