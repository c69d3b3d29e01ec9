/*
 * Player error codes; zero means no error, and failures are spaced by hundreds.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum ErrorCode
	{
		None = 0,

		LoadFailed = 100,
		DecodeFailed = 200,
	}
}
