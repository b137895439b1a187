/*
 * Holds the dictionary key that event arguments travel under, and reads the text stored there. It
 * returns an empty string when the dictionary is empty or lacks the key.
 */
using System;
using System.Collections.Generic;


namespace Norrano.IC.Data
{
	public static class ICGeneralStringValue
	{
		#region - Name -

		public static string EVENT_ARGUMENTS = "EventArgs";

		#endregion

		#region - Extract -

		public static string ExtractEventArgsToString(Dictionary<string, string> sourceDictionary)
		{
			string strResult = string.Empty;
			string strContent = string.Empty;

			if (sourceDictionary.Count == 0)
				return strResult;

			if (sourceDictionary.TryGetValue(EVENT_ARGUMENTS, out strContent) == false)
				return strResult;

			strResult = strContent;

			return strResult;
		}
        #endregion

	}
}
