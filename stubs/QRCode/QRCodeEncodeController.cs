/*
 * Stand-in for the QR code generator of the QR code plug-in: the code is encoded and drawn by the
 * QRCoder package (one pixel per module, quiet zone included) and loaded into a texture.
 */
using QRCoder;
using UnityEngine;

public class QRCodeEncodeController
{
    public Texture2D ShowCode(string text)
    {
        Texture2D texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
        texture.LoadImage(PngByteQRCodeHelper.GetQRCode(text, QRCodeGenerator.ECCLevel.M, 1));
        return texture;
    }
}
