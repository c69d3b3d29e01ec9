/*
 * Describes how a video stores transparency: not at all, or as a second half of the frame below or
 * beside the colour.
 */
namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Tells the shader how we're packing the alpha channel with the color channel
	/// </summary>
	public enum AlphaPacking
	{
		None,           // The video has no alpha channel
		TopBottom,      // The color channel is on the top half of the video with the alpha channel on the bottom
		LeftRight       // The color channel is on the left half of the video with the alpha channel on the right
	}
}
