using System;
using ComHeader;

namespace CoreFrame
{
	/// <summary>
	/// Maps a BIOS model name to the code the suite files a model's data under (011's embedded
	/// CPUOC.Resource.&lt;code&gt;.xml, 013's model folder in the profile tree).
	/// </summary>
	public static class ModelProcess
	{
		/// <summary>
		/// A BIOS model name is one of the suite's notebook models when ENUM_MODEL_NAME has MODEL_&lt;name&gt;;
		/// its code, for every kind, is that name. Any other name gives null.
		/// </summary>
		public static string M_Code(string kind, string biosModelName)
		{
			if (string.IsNullOrEmpty(biosModelName))
			{
				return null;
			}
			string name = biosModelName.Trim();
			ENUM_MODEL_NAME model;
			if (!Enum.TryParse("MODEL_" + name, false, out model) || !Enum.IsDefined(typeof(ENUM_MODEL_NAME), model)
				|| model == ENUM_MODEL_NAME.MODEL_UNKNOW || model == ENUM_MODEL_NAME.MODEL_MAX)
			{
				return null;
			}
			return name;
		}
	}
}
