// Stand-in for the video ad service. No ad is fetched or shown: Show prints a line and reports at
// once that the video played to its end.
using System;
using UnityEngine;

namespace Advertisements
{
	public static class Advertisement
	{
		public static void Show(Action finished)
		{
			Debug.Log("[ad] video played");
			finished();
		}
	}
}
