/*
 * Finds which bundles need downloading and downloads them one by one, exposing counts and
 * progress. BuildPatchList must run first, after AssetBundleManager.manifest is loaded. It loads
 * the local version list and keeps each bundle whose name starts with "s/" and whose manifest hash
 * does not match the local entry. DoPatch then downloads each listed bundle with AssetBundleSaver,
 * records its hash locally after each success, and stops at the first error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
  public class Patcher
  {
    public int total
    {
      get { return patchList == null ? 0 : patchList.Count; }
    }
    private List<string> patchList;
    private int m_current;
    public int current
    {
      get { return m_current; }
      private set { m_current = value; }
    }

    public float totalProgress = 0;
    public float fileProgress = 0;

    private bool m_isDone = false;
    public bool isDone
    {
      get { return m_isDone || isError; }
      private set { m_isDone = value; }
    }

    public bool isError
    {
      get { return !string.IsNullOrEmpty(error); }
    }

    private string m_Error;
    public string error
    {
      get { return m_Error; }
      private set { m_Error = value; }
    }

    public Patcher()
    {
    }

    public bool IsStatic(string name)
    {
      return name.StartsWith("s/");
    }

    public void BuildPatchList()
    {
      // 로컬에 가지고 있는 번들의 버전 정보를 가져온다.
      AssetBundleLocalList.Load();

      // 서버에서 내려받은 번들 매니페스트와 비교해서 
      // 로컬 정보와 다른 번들들의 리스트를 구한다.
      var allBundles = AssetBundleManager.manifest.GetAllAssetBundles();
      patchList = new List<string>();
      foreach (var name in allBundles)
      {
        if (string.IsNullOrEmpty(name)) continue;
        if (!IsStatic(name)) continue;
        // The manifest hash is compared as a string with the locally recorded value; only names
        // for which CompareTo returns false are added.
        if (!AssetBundleLocalList.CompareTo(name, AssetBundleManager.manifest.GetAssetBundleHash(name).ToString()))
        {
          patchList.Add(name);
        }
      }
      AssetBundleLocalList.Save();
    }

    public IEnumerator DoPatch()
    {
      if (patchList == null)
      { // 패치 할 필요 없이 바로 종료
        totalProgress = 1;
        yield break;
      }

      totalProgress = 0;
      current = 0;
      foreach (var name in patchList)
      { // 각 패치 파일별로
        ++current;
        Debug.LogFormat("patching {0}", name);
        var patch = new AssetBundleSaver();
        CoroutineRunner.Start(patch.Save(PatchServer.uri, name, LocalPath.path));
        while (patch.keepWaiting)
        {
          fileProgress = patch.progress;
          yield return null;
        }
        if (patch.isError)
        { // 다운로더에서 에러 발생
          error = patch.error;
          break;
        }
        // Counts finished files, so after the 2nd of 4 it is 0.5; fileProgress covers the file
        // currently downloading.
        totalProgress = (float)current / total;
        AssetBundleLocalList.Add(name, AssetBundleManager.manifest.GetAssetBundleHash(name).ToString());
        AssetBundleLocalList.Save();
      }
      isDone = true;
    }
  }
}
