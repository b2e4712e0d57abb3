/*
 * Shows remote images in a RawImage through two caches: an in-memory dictionary keyed by file
 * name, and PNG files in Application.temporaryCachePath. Load checks memory first and downloads
 * from the patch server only when no file exists on disk. It then reads the file, caches the
 * texture and shows the image. One static isLoading flag is shared by all calls, and local loads
 * wait while it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class RemoteTextureLoader
{
    // 가챠 detail 이미지, 이벤트 기획전 이미지, 공지 타입 이미지
    private static readonly string gachaPath = "/Image/";
    private static readonly string eventPath = "/Event/";
    private static readonly string notiPath = "/Noti/";
    private static Dictionary<string, Texture2D> cachedTexture = new Dictionary<string, Texture2D>();
    private static bool isLoading = false;

    public static IEnumerator Load(RawImage image, string fileName, RemoteTextureType type)
    {
        // The image stays hidden until a cached texture is assigned or the local load finishes.
        image.enabled = false;
        if (IsCachedTexture(fileName))
        {
            image.texture = cachedTexture[fileName];
            image.enabled = true;
            yield break;
        }

        // 파일이 없을경우에만 통신해서 이미지를 풀한다
        if (!IsExistTexture(fileName))
        {
            /*****  open use. load from server  *****/
            yield return Galrarel.CoroutineRunner.Start(LoadRemoteTexture(ReefSettings.patchServerUri, type, fileName));
        }

        // This runs even when the download failed. If no file was written, the image is still
        // re-enabled with whatever texture it already had.
        yield return Galrarel.CoroutineRunner.Start(LoadLocalTexture(image, fileName));
        image.enabled = true;
        image.gameObject.SetActive(true);
    }

    private static IEnumerator LoadRemoteTexture(string url, RemoteTextureType type, string fileName)
    {
        
        isLoading = true;
        string address = url;
        // Other types add no sub folder. For Event the URL is patchServerUri + "/Event/" +
        // fileName + ".png".
        switch(type)
        {
            case RemoteTextureType.Gacha:
                address += gachaPath;
                break;
                
            case RemoteTextureType.Event:
                address += eventPath;
                break;

            case RemoteTextureType.Noti:
                address += notiPath;
                break;
        }
        
        // 이미지 풀해오기
        WWW www = new WWW(address + fileName + ".png");
        yield return www;
        
        // On an error nothing is written, and the flag is cleared so that waiting loads continue.
        if(!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.Log(www.error);
            isLoading = false;
            yield break;
        }

        // RCS 플랫폼일때 jpg,bmp등 확장자일경우 
        byte[] bytes = www.texture.EncodeToPNG();
        File.WriteAllBytes(MakePath(fileName), bytes);
        isLoading = false;
    }

    private static IEnumerator LoadLocalTexture(RawImage image, string fileName)
    {
        // Waits one frame at a time while any download is running, not only the one for this file.
        while(isLoading)
        {
            yield return null;
        }

        if (IsExistTexture(fileName))
        {
            // 읽어와서 
            byte[] bytes = File.ReadAllBytes(MakePath(fileName));
            // An empty file is skipped and leaves the image's texture unchanged.
            if (bytes.Length > 0)
            {
                Texture2D texture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
                // LoadImage resizes the 0x0 texture to the decoded image's size.
                texture.LoadImage(bytes);
                image.texture = texture;

                // An existing entry is overwritten, so a repeated load replaces the cached
                // texture.
                if (!IsCachedTexture(fileName))
                {
                    cachedTexture.Add(fileName, texture);
                }
                else 
                {
                    cachedTexture[fileName] = texture;
                }
            }
        }
    }

    private static bool IsExistTexture(string fileName)
    {
        string path = MakePath(fileName);
        FileInfo info = new FileInfo(path);
        if (info.Exists)
        {
            return true;
        }

        return false;
    }

    private static bool IsCachedTexture(string fileName)
    {
        return cachedTexture.ContainsKey(fileName);
    }

    private static string MakePath(string fileName)
    {
        // The path depends only on fileName, not on the type. Same-named images of different types
        // therefore share one file and one cache entry.
        return Application.temporaryCachePath + "/" + fileName + ".png";
    }
}
