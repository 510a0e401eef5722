/*
 * Plain classes that JsonUtility fills from the web service's answers, nested inside JsonUtils.
 */
using System;

namespace JsonData
{
	/// <summary>
	/// The web service's answers, read with JsonUtility (public fields).
	/// </summary>
	public class JsonUtils
	{
		/// <summary>
		/// JsonUtility maps JSON keys to these public fields by exact name, so renaming a field
		/// stops it from being filled.
		/// </summary>
		[Serializable]
		public class CommonUserDataPojo
		{
			public Bootsetting[] bootsetting;
			public SignUpBenefit[] signupbenefit;
		}

		[Serializable]
		public class CommonUserData
		{
			public AvtarPojo[] AvatarImage;
		}

		[Serializable]
		public class Bootsetting
		{
			public string MinBoot;
			public string MaxBoot;
			public string Differance;
		}

		[Serializable]
		public class SignUpBenefit
		{
			public string FacebookPoint;
		}

		[Serializable]
		public class AvtarPojo
		{
			public string ImageUrl;
		}

		[Serializable]
		public class UserPojo
		{
			public bool AlreadyPlaying;
			public string LogoutMsg;
		}
	}
}
