/*
 * Delegate for reporting progress on an id; the outcome reaches the callback as a bool.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
