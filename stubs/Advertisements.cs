// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No ad service is reached: it shows
// nothing and writes a line for what it would show; a rewarded video ends as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Set by Initialize; while false no placement is ready.</summary>
		public static bool isInitialized;

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Console.WriteLine("Unity Ads initialised: " + gameId);
		}

		public static bool IsReady(string placementId) => isInitialized;

		public static void Show(string placementId) => Console.WriteLine("Unity Ads shows " + placementId);

		public static void Show(string placementId, ShowOptions options)
		{
			Show(placementId);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
