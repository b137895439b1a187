/*
 * Rebuilds an ICAsyncCompletedEventArgs by taking the JSON text stored under the event-arguments
 * key and deserializing it with Json.NET.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Norrano.IC.Data
{
	public static class ICEventArgsConverter
	{
		#region - ICAsyncCompletedEventArgs -

		public static void To(Dictionary<string, string> sourceDictionary, out ICAsyncCompletedEventArgs destinationEventArgs)
		{
			string strEventArgs = string.Empty;

			// Set to null first so that every early return below leaves the out parameter null.
			destinationEventArgs = null;

			if (sourceDictionary.Count == 0)
				return;

			strEventArgs = ICGeneralStringValue.ExtractEventArgsToString(sourceDictionary);
			if (string.IsNullOrEmpty(strEventArgs))
				return;

			destinationEventArgs = JsonConvert.DeserializeObject<ICAsyncCompletedEventArgs>(strEventArgs);
		}

		#endregion
	}
}
