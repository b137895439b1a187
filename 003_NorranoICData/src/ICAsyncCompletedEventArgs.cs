/*
 * Carries the result of an asynchronous command: the command index and feature selection given by
 * the caller, plus an optional exception and caller state. All values are fixed in the constructor
 * and exposed only through getters.
 */
using System;


namespace Norrano.IC.Data
{
	[Serializable()]
	public class ICAsyncCompletedEventArgs : EventArgs
	{
		#region - Member -

		private readonly int m_uiCommandIndex;
		private readonly Exception m_error;
		private readonly object m_userState;

		private ICFeatureTypes m_featureIndex;
		#endregion


		#region - Construct/Destruct -

		/// <summary>
		/// If error and userState are left out they stay null, so the result carries no exception
		/// and no caller state.
		/// </summary>
		public ICAsyncCompletedEventArgs(int uiCommandIndex, ICFeatureTypes featureSelection, Exception error = null, object userState = null)
		{
			m_uiCommandIndex = uiCommandIndex;
			m_error = error;
			m_userState = userState;
			m_featureIndex = featureSelection;
		}

		#endregion

		#region - Property -

		public int UICommandIndex
		{
			get { return m_uiCommandIndex; }
		}

		public Exception Error
		{
			get { return m_error; }
		}

		public object UserState
		{
			get { return m_userState; }
		}

		public ICFeatureTypes FeatureSelection
		{
			get { return m_featureIndex; }
		}

		#endregion
	}
}
