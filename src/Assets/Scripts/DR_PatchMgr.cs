/*
 * Keeps one loaded asset bundle per bundle type in static fields and hands out instantiated
 * assets. A coroutine fills a slot either from a local path or from the cache-or-download route,
 * and sets a shared done flag that callers poll through IsDownloadDone. Because every load shares
 * that flag, it reflects only the most recent load. Clear unloads every held bundle along with the
 * objects loaded from it. Most getters load prefabs from Resources; only the mole and texture
 * getters read bundles, so those need a finished load first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DRPatchMgr : MonoBehaviour
{
   // AssetBundle Type
   public enum DRASSETBUNDLETYPE
   {
      /// <summary>
      /// Numbering starts at 1, so the default value 0 matches no case in the loaders' switches.
      /// </summary>
      DRTYPE_CHA = 1,
      DRTYPE_MOLE,
      DRTYPE_PET,
      DRTYPE_TABLE,
      DRTYPE_UI_CHA,
      DRTYPE_UI_PET,
      DRTYPE_OTHERS,
      DRTYPE_TEXTURES,
      DRTYPE_LEVELS
   }

   public class DRPatchEntry
   {
      public AssetBundle thisAssetBundle;
   }

   /// <summary>
   /// One slot per bundle type; a later load of the same type replaces the reference held here.
   /// </summary>
   static AssetBundle abAssetBundles_CHA;
   static AssetBundle abAssetBundles_UI_CHA;
   static AssetBundle abAssetBundles_PET;
   static AssetBundle abAssetBundles_UI_PET;
   static AssetBundle abAssetBundles_MOLE;
   static AssetBundle abAssetBundles_TABLE;
   static AssetBundle abAssetBundles_OTHERS;
   static AssetBundle abAssetBundles_TEXTURES;
   static AssetBundle abAssetBundles_LEVELS;

   /// <summary>
   /// Shared by both loaders: it is cleared when a load starts and set only after a load succeeds,
   /// so it stays false after a failed one.
   /// </summary>
   static bool bDownloadDone;

   static DRPatchMgr s_Instance = null;
   /// <summary>
   /// Lazy lookup: reuses any DRPatchMgr already in the scene, otherwise creates a GameObject
   /// carrying one that survives scene loads.
   /// </summary>
   public static DRPatchMgr instance
   {
      get
      {
         if (s_Instance == null)
         {
            s_Instance = FindObjectOfType(typeof(DRPatchMgr)) as DRPatchMgr;
         }

         if (s_Instance == null)
         {
            GameObject container = new GameObject("DRPatchMgr");
            s_Instance = container.AddComponent(typeof(DRPatchMgr)) as DRPatchMgr;
            DontDestroyOnLoad(container);
         }

         return s_Instance;
      }
   }

   public bool IsDownloadDone()
   {
      return bDownloadDone;
   }

   /// <summary>
   /// Reads a bundle from path joined to name with a slash; on an error the coroutine stops with
   /// bDownloadDone still false.
   /// </summary>
   public IEnumerator LoadModelFromLocal(string path, string name, DRASSETBUNDLETYPE bundleType)
   {
      bDownloadDone = false;

      WWW www = new WWW(path + "/" + name);
      yield return www;

      if (www.isDone)
      {
         if (www.error != null)
         {
            yield break;
         }

         // A bundle type outside the listed cases stores nothing but still sets the done flag.
         switch (bundleType)
         {
            case DRASSETBUNDLETYPE.DRTYPE_CHA:
               abAssetBundles_CHA = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_UI_CHA:
               abAssetBundles_UI_CHA = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_PET:
               abAssetBundles_PET = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_UI_PET:
               abAssetBundles_UI_PET = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_MOLE:
               abAssetBundles_MOLE = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_TABLE:
               abAssetBundles_TABLE = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_OTHERS:
               abAssetBundles_OTHERS = www.assetBundle;
               break;
            case DRASSETBUNDLETYPE.DRTYPE_TEXTURES:
               abAssetBundles_TEXTURES = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_LEVELS:
               abAssetBundles_LEVELS = www.assetBundle;
               break;
         }

         bDownloadDone = true;
      }

   }

   /// <summary>
   /// Waits until the cache system is ready, then loads through the cache keyed by url and version.
   /// A version not yet cached triggers a download; a cached one is reused.
   /// </summary>
   public IEnumerator DownloadAssetBundles(string url, int version, DRASSETBUNDLETYPE bundleType)
   {
      bDownloadDone = false;

      while (!Caching.ready)
      {
         yield return null;
      }
      // Disposing the WWW at the end of the block frees the request, not the bundle already taken
      // from it.
      using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
      {

         yield return www;

         if (www.error != null)
         {
            Debug.Log("AssetBundle - WWW download:" + www.error);
            yield break;
         }

         switch (bundleType)
         {
            case DRASSETBUNDLETYPE.DRTYPE_CHA:
               abAssetBundles_CHA = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_UI_CHA:
               abAssetBundles_UI_CHA = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_PET:
               abAssetBundles_PET = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_UI_PET:
               abAssetBundles_UI_PET = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_MOLE:
               abAssetBundles_MOLE = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_TABLE:
               abAssetBundles_TABLE = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_OTHERS:
               abAssetBundles_OTHERS = www.assetBundle;
               break;
            case DRASSETBUNDLETYPE.DRTYPE_TEXTURES:
               abAssetBundles_TEXTURES = www.assetBundle;
               break;

            case DRASSETBUNDLETYPE.DRTYPE_LEVELS:
               abAssetBundles_LEVELS = www.assetBundle;
               break;
         }

         bDownloadDone = true;
      }
   }

   /// <summary>
   /// Unload(true) also destroys objects already loaded from each bundle; the static references
   /// keep pointing at the unloaded bundles afterwards.
   /// </summary>
   public void Clear()
   {
      GC.Collect();

      if (abAssetBundles_CHA != null)
      {
         abAssetBundles_CHA.Unload(true);
      }

      if (abAssetBundles_UI_CHA != null)
      {
         abAssetBundles_UI_CHA.Unload(true);
      }

      if (abAssetBundles_PET != null)
      {
         abAssetBundles_PET.Unload(true);
      }

      if (abAssetBundles_UI_PET != null)
      {
         abAssetBundles_UI_PET.Unload(true);
      }

      if (abAssetBundles_MOLE != null)
      {
         abAssetBundles_MOLE.Unload(true);
      }

      if (abAssetBundles_TABLE != null)
      {
         abAssetBundles_TABLE.Unload(true);
      }

      if (abAssetBundles_OTHERS != null)
      {
         abAssetBundles_OTHERS.Unload(true);
      }

      if (abAssetBundles_TEXTURES != null)
      {
         abAssetBundles_TEXTURES.Unload(true);
      }

      if (abAssetBundles_LEVELS != null)
      {
         abAssetBundles_LEVELS.Unload(true);
      }
   }

   /// <summary>
   /// Instantiates the prefab found at cha/Prefabs/ plus the asset name, or returns null when
   /// nothing loads there.
   /// </summary>
   public GameObject GetCHAObject(string asset)
   {
      Debug.Log("GetCHAObject====" + asset);
      GameObject obj = null;

      String prefabPath = "cha/Prefabs/" + asset;
      UnityEngine.Object prefabObject = Resources.Load(prefabPath);
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }
   /// <summary>
   /// Same as the character getter but under the UIOnly subfolder.
   /// </summary>
   public GameObject GetUICHAObject(string asset)
   {
      Debug.Log("GetUICHAObject====" + asset);
      GameObject obj = null;

      String prefabPath = "cha/Prefabs/UIOnly/" + asset;
      UnityEngine.Object prefabObject = Resources.Load(prefabPath);
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }

   /// <summary>
   /// Uses the same folder as character prefabs, so character and pet asset names share one
   /// namespace.
   /// </summary>
   public GameObject GetPETObject(string asset)
   {
      GameObject obj = null;
      Debug.Log("GetPETObject====" + asset);

      String prefabPath = "cha/Prefabs/" + asset;
      UnityEngine.Object prefabObject = Resources.Load(prefabPath);
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }
   public GameObject GetUIPETObject(string asset)
   {
      GameObject obj = null;
      Debug.Log("GetUIPETObject====" + asset);

      String prefabPath = "cha/Prefabs/UIOnly/" + asset;
      UnityEngine.Object prefabObject = Resources.Load(prefabPath);
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }

   /// <summary>
   /// Reads from the MOLE bundle, so a DRTYPE_MOLE load must have completed before this is called.
   /// </summary>
   public GameObject GetMOLEObject(string asset)
   {
      Debug.Log("GetMOLEObject====" + asset);
      GameObject obj = null;
      UnityEngine.Object prefabObject = abAssetBundles_MOLE.Load(asset, typeof(GameObject));
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }

   /// <summary>
   /// The two strings are joined directly, so tablepath must end with its own separator; the raw
   /// object is returned without instantiation.
   /// </summary>
   public UnityEngine.Object GetTableObject(String tablepath, string asset)
   {
      return Resources.Load(tablepath + asset);
   }

   public GameObject GetOthersObject(string asset)
   {
      Debug.Log("GetOthersObject====" + asset);
      GameObject obj = null;
      // The load is filtered to GameObject assets under mgr_pregab/.
      UnityEngine.Object prefabObject = Resources.Load("mgr_pregab/" + asset, typeof(GameObject));
      if (prefabObject == null)
      {
         return null;
      }
      obj = Instantiate(prefabObject) as GameObject;

      return obj;
   }

   public Texture2D GetTextureObject(string asset)
   {
      Texture2D obj = null;

      Debug.Log("abAssetBundles_TEXTURES====" + abAssetBundles_TEXTURES);
      Debug.Log("GetTextureObject====" + asset);

      // Reads from the TEXTURES bundle, so a DRTYPE_TEXTURES load must have finished first.
      UnityEngine.Object prefabObject = abAssetBundles_TEXTURES.Load(asset, typeof(Texture2D));
      if (prefabObject == null)
      {
         return null;
      }
      // Instantiate returns a copy of the texture, not the bundle's own asset.
      obj = Instantiate(prefabObject) as Texture2D;

      return obj;
   }
}
