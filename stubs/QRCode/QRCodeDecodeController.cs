/*
 * Stand-in for the QR code scanner of the QR code plug-in, with this project's face capture (SetFace).
 * The camera is a device: the player hands a live controller the text of a scanned code (Scan) or the
 * bytes of a photo (Photo). A photo goes to the SetFace callback, then the capture window closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QRCodeDecodeController : MonoBehaviour
{
    public delegate void QRScanFinished(string str);

    public event QRScanFinished onQRScanFinished;
    public event QRScanFinished onStopwork;

    static readonly List<QRCodeDecodeController> live = new List<QRCodeDecodeController>();

    Action<byte[]> onFace;

    void OnEnable()
    {
        live.Add(this);
    }

    void OnDisable()
    {
        live.Remove(this);
    }

    public void SetFace(Action<byte[]> onFace)
    {
        this.onFace = onFace;
    }

    public void StopWork()
    {
        live.Remove(this);
        if (onStopwork != null)
        {
            onStopwork("");
        }
    }

    // The camera read a QR code: every working controller reports its text.
    public static void Scan(string text)
    {
        foreach (QRCodeDecodeController c in live.ToArray())
        {
            if (c != null && c.onQRScanFinished != null)
            {
                c.onQRScanFinished(text);
            }
        }
    }

    // The camera took a photo: every working controller in face mode hands it on and closes.
    public static void Photo(byte[] image)
    {
        foreach (QRCodeDecodeController c in live.ToArray())
        {
            if (c != null && c.onFace != null)
            {
                c.onFace(image);
                c.StopWork();
                Destroy(c.transform.root.gameObject);
            }
        }
    }
}
