// Stand-in for the Metaps ad plug-in (DirectTapPluginAndroid), not the ad service: no ads are shown. Each
// chain of settings is one call, which prints one line when it starts or shows.
using System;

public class DirectTapPluginAndroid
{
	public class Starter
	{
		readonly string applicationCode;
		int iconSize, orientation;
		string iconPosition;
		bool testMode;

		public Starter(string applicationCode) { this.applicationCode = applicationCode; }

		public Starter SetIconSize(int size) { iconSize = size; return this; }
		public Starter SetIconPosition(string position) { iconPosition = position; return this; }
		public Starter SetFullScreenOrientation(int value) { orientation = value; return this; }
		public Starter SetTestMode(bool value) { testMode = value; return this; }

		public void Start()
		{
			Console.WriteLine("Metaps: started for " + applicationCode + ", icon " + iconSize + " at " + iconPosition
				+ ", full screen orientation " + orientation + (testMode ? ", test mode" : ""));
		}
	}

	public class AdScreen
	{
		readonly string kind;
		bool useListener, noWait;

		protected AdScreen(string kind) { this.kind = kind; }

		public AdScreen SetUseListener(bool value) { useListener = value; return this; }
		public AdScreen SetNoWait(bool value) { noWait = value; return this; }

		public void Show()
		{
			Console.WriteLine("Metaps: " + kind + " shown" + (noWait ? " without waiting" : "") + (useListener ? ", with listener" : ""));
		}
	}

	public class FullScreen : AdScreen
	{
		public FullScreen() : base("full-screen ad") { }
	}

	public class FinishScreen : AdScreen
	{
		public FinishScreen() : base("finish screen") { }
	}
}
