/*
 * Callback shape: an id, a double progress, and a bool completion callback.
 */
namespace GooglePlayGames {

	using System;
	internal delegate void ReportProgress(string id, double progress, Action<bool>
	callback);
}
