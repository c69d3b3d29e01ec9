/*
 * Choices of Android playback API, MediaPlayer or ExoPlayer, numbered from one.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public static class Android
	{
		public enum VideoApi
		{
			MediaPlayer = 1,
			ExoPlayer = 2,
		}
	}
}
