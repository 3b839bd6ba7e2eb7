// Stand-in for the ads service, which is not rebuilt: each call prints one line and shows nothing.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Load(string placementId)
		{
			Console.WriteLine("ad: " + placementId + " loaded");
		}

		public static void Show(string placementId)
		{
			Console.WriteLine("ad: " + placementId + " shown");
		}

		public static class Banner
		{
			public static void Show(string placementId)
			{
				Console.WriteLine("ad: " + placementId + " shown");
			}
		}
	}
}
