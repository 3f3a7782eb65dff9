using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class Capture
{
    public static void SaveScreenshot(string file)
    {
        // Writes the file asynchronously, later in the frame, so it cannot be read back at once.
        Application.CaptureScreenshot(file);
    }

    public static Texture2D GetScreenshot(Rect rect)
    {
        // ReadPixels copies from the current render target, so call this only after the frame has
        // rendered.
        Texture2D screenShotTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShotTexture.ReadPixels(rect, 0, 0);
        // Apply uploads the read pixels so the texture can be drawn.
        screenShotTexture.Apply();
        return screenShotTexture;
    }

    public static Texture2D GetScreenshotAndSave(Rect rect, string file)
    {
        Texture2D texture = GetScreenshot(rect);
        byte[] bytes = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(file, bytes);
        return texture;
    }
}

public class CaptureManager : ElneDor<CaptureManager>
{
    public delegate void CaptureCallBack(Texture2D texture);

    public string GetPhotoPath(string name)
    {
        return Application.persistentDataPath + "/" + name + ".png";
    }

    /// <summary>
    /// Relative name: on mobile CaptureScreenshot places it under persistentDataPath, where
    /// GetPhotoPath reads it back.
    /// </summary>
    public string GetSavePhotoPath(string name)
    {
        return name + ".png";
    }


    public void SaveScreenshot(string filename, CaptureCallBack callBack, float wait = 1f)
    {
        Capture.SaveScreenshot(GetSavePhotoPath(filename));
        StartCoroutine(OnCaptureScreenshotComplete(wait, filename, callBack));
    }

    public IEnumerator OnCaptureScreenshotComplete(float wait, string filename, CaptureCallBack callBack)
    {
        // The delay gives the asynchronous write time to finish. If the file is still absent, the
        // callback gets null.
        yield return new WaitForSeconds(wait);
        string screenshotImage = GetPhotoPath(filename);
        Texture2D tex = null;
        if (System.IO.File.Exists(screenshotImage))
        {
            int width = Camera.main.pixelWidth;
            int height = Camera.main.pixelHeight;
            byte[] fileData = System.IO.File.ReadAllBytes(screenshotImage);
            // LoadImage resizes the texture to the PNG's own size, replacing these dimensions.
            tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.LoadImage(fileData);
        }
        else
        {
            Debug.Log("no image :" + screenshotImage);
        }

        if (callBack != null)
        {
            callBack(tex);
        }
    }

    public void CaptureScreenshot(string filename, CaptureCallBack callBack, float wait = 0f)
    {
        StartCoroutine(CaptureAtFrameEnd(filename, callBack, wait));
    }

    IEnumerator CaptureAtFrameEnd(string filename, CaptureCallBack callBack, float wait)
    {
        // Waiting for end of frame lets ReadPixels see the finished frame.
        yield return new WaitForEndOfFrame();
        Rect captureRect = new Rect(0, 0, Camera.main.pixelWidth, Camera.main.pixelHeight);

        Texture2D screenshotTexture = null;
        // A null or empty name captures without writing a file.
        if (filename != null && filename != string.Empty)
        {
            string screenshotFile = GetPhotoPath(filename);
            screenshotTexture = Capture.GetScreenshotAndSave(captureRect, screenshotFile);
        }
        else
        {
            screenshotTexture = Capture.GetScreenshot(captureRect);
        }

        // The texture is already taken; this only delays the callback.
        if (wait > 0f)
        {
            yield return new WaitForSeconds(wait);
        }
        if (callBack != null)
        {
            callBack(screenshotTexture);
        }
    }
}
