namespace CALBETEC.Vision.VPD.Lib
{
	/// <summary>
	/// The download wizard's messages (src/Resources/Message.resx).
	/// </summary>
	internal static class Language
	{
		internal static class Message
		{
			private static global::System.Resources.ResourceManager resourceMan;

			internal static global::System.Resources.ResourceManager ResourceManager
			{
				get
				{
					if (resourceMan == null)
					{
						resourceMan = new global::System.Resources.ResourceManager("CALBETEC.Vision.VPD.Lib.Language.Message", typeof(Language).Assembly);
					}
					return resourceMan;
				}
			}

			public static string VM_VP_DOWNLOADCOMPLETE
			{
				get { return ResourceManager.GetString("VM_VP_DOWNLOADCOMPLETE"); }
			}

			public static string VM_VP_OPERATIONCOMPLETE
			{
				get { return ResourceManager.GetString("VM_VP_OPERATIONCOMPLETE"); }
			}

			public static string DOWNLOADINGSTART
			{
				get { return ResourceManager.GetString("DOWNLOADINGSTART"); }
			}

			public static string EXTRACTED_REPORTS_COMPLETED
			{
				get { return ResourceManager.GetString("EXTRACTED_REPORTS_COMPLETED"); }
			}

			public static string COMPLETED
			{
				get { return ResourceManager.GetString("COMPLETED"); }
			}

			public static string VM_VP_WAITDOWNLOADAPPCLOSE
			{
				get { return ResourceManager.GetString("VM_VP_WAITDOWNLOADAPPCLOSE"); }
			}

			public static string VM_VP_DOWNLOADFILES
			{
				get { return ResourceManager.GetString("VM_VP_DOWNLOADFILES"); }
			}

			public static string VM_VP_NUMBERERROR
			{
				get { return ResourceManager.GetString("VM_VP_NUMBERERROR"); }
			}

			public static string VM_VP_ERRORDESCRIPTION
			{
				get { return ResourceManager.GetString("VM_VP_ERRORDESCRIPTION"); }
			}
		}
	}
}
