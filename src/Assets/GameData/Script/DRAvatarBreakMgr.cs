/*
 * Places friends' avatars onto stones of the play map. In the test_play level, for a non-guest
 * user, Awake reads each ranker's best depth and image URL, sorts them by depth, and keeps at most
 * one ranker per 25-meter band in realAvatarInfoList, keyed by band number. Start loads the stone
 * table, which SetFriendAvatar needs later. SetFriendAvatar takes a map chunk index and looks up
 * the ten bands that chunk covers. For each stored ranker, it swaps a randomly chosen normal or
 * count-skin stone in that ranker's column for a copy of avatarTileObject showing the ranker's
 * image.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Rotorz.Tile;

public class DRAvatarBreakMgr : MonoBehaviour {
    public static class Constants {
        /// <summary>
        /// Width in meters of one band; a 250-meter chunk therefore holds ten bands, each with at
        /// most one avatar.
        /// </summary>
        public const int AvatarInstallPeriod = 25;
    }

    public class DRAvatarBreakData {
        public int meters;
        public string ImageUrl;

        public DRAvatarBreakData(int meter, string url) {
            meters = meter;
            ImageUrl = url;
        }
    }

    public GameObject avatarTileObject;

    public Texture2D DefaultUserPhoto;

    /// <summary>
    /// Keyed by meters / AvatarInstallPeriod, the band number, so each band holds one ranker;
    /// filled only in Awake.
    /// </summary>
    Dictionary<int, DRAvatarBreakData> realAvatarInfoList = new Dictionary<int, DRAvatarBreakData>();
    /// <summary>
    /// Assigned in Start and indexed by a stone's Index in SetFriendAvatar to read its tile type.
    /// </summary>
    Dictionary<int, DRTileData> StoneTableData;

    static DRAvatarBreakMgr s_Instance = null;
    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new GameObject with this
    /// component added.
    /// </summary>
    public static DRAvatarBreakMgr instance {
        get {
            if(s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(DRAvatarBreakMgr)) as DRAvatarBreakMgr;
            }
            if(s_Instance == null) {
                GameObject container = new GameObject("DRAvatarBreakMgr");
                s_Instance = container.AddComponent(typeof(DRAvatarBreakMgr)) as DRAvatarBreakMgr;
            }
            return s_Instance;
        }
    }

    void OnDestroy() {
        if(realAvatarInfoList != null) {
            realAvatarInfoList.Clear();
            realAvatarInfoList = null;
        }
        StoneTableData = null;

        s_Instance = null;
    }

    /// <summary>
    /// Orders by meters ascending, so Awake visits bands in increasing order.
    /// </summary>
    int avatarSort(DRAvatarBreakData val1, DRAvatarBreakData val2) {
        if(val1.meters < val2.meters) {
            return -1;
        } else if(val1.meters > val2.meters) {
            return 1;
        } else {
            return 0;
        }
    }

    void Awake() {
        s_Instance = this;

        // Outside test_play, or for a guest, the list stays empty and SetFriendAvatar places
        // nothing.
        if(Application.loadedLevelName != "test_play" || DRDataStorageMgr.instance.IsGuest())
            return;

        List<DRAvatarBreakData> tempList = new List<DRAvatarBreakData>();
        
        foreach(DRDataStorageMgr.FakeFriendInfo val in DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values) {
            string servicenumber = val.Best_Score_info.m_ServiceNo;
            int depth = val.Best_Score_info.m_Deep;
            string url = val.ImageUrl;
            tempList.Add(new DRAvatarBreakData(depth, url));
        }

        tempList.Sort(avatarSort);

        int tempPeriod = DRAvatarBreakMgr.Constants.AvatarInstallPeriod;
        int baseMeter = 0;
        List<DRAvatarBreakData> backupList = new List<DRAvatarBreakData>();

        // Gathers rankers of one band in backupList and flushes one of them when a higher band
        // starts. Since the list is ascending, each band is flushed at most once, so Add never
        // meets a duplicate key. Example with meters 30, 40, 60: 30 (band 1) starts backupList and
        // 40 joins it. Then 60 (band 2) flushes a random pick of 30 or 40 under key 1, and 60
        // itself is flushed under key 2 after the loop.
        for(int i = 0; i < tempList.Count; ++i) {
            DRAvatarBreakData breakData = tempList[i];
            if(breakData != null) {
                // Depths under 10 meters never get an avatar.
                if(breakData.meters < 10) {
                    continue;
                }
                if(baseMeter == breakData.meters / tempPeriod) {//항상은 아니지만 대부분 동일한 머리위에 안깨져있을 가능성이 높아서 순서대로 만지면 대량으로 섞이는 것을 해결하기 위해
                    backupList.Add(breakData);
                    baseMeter = breakData.meters / tempPeriod;
                } else if(baseMeter < breakData.meters / tempPeriod) {
                    if(backupList.Count == 1) {
                        realAvatarInfoList.Add(backupList[0].meters / tempPeriod, backupList[0]);
                    } else if(backupList.Count > 1) {
                        // Reseeds from the clock, then picks one ranker of the band uniformly.
                        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
                        int tempindex = UnityEngine.Random.Range(0, backupList.Count);

                        realAvatarInfoList.Add(backupList[tempindex].meters / tempPeriod, backupList[tempindex]);
                    }
                    backupList.Clear();
                    backupList.Add(breakData);
                    baseMeter = breakData.meters / tempPeriod;
                }
            }
        }
        //마지막 것 처리
        if(backupList.Count == 1) {
            // No higher band follows the last one to trigger its flush, so it is flushed here by
            // the same rule.
            realAvatarInfoList.Add(backupList[0].meters / tempPeriod, backupList[0]);
        } else if(backupList.Count > 1) {
            UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
            int tempindex = UnityEngine.Random.Range(0, backupList.Count);
            realAvatarInfoList.Add(backupList[tempindex].meters / tempPeriod, backupList[tempindex]);
        }
        backupList.Clear();
        backupList = null;

        tempList.Clear();
        tempList = null;
    }

    // Use this for initialization
    void Start() {
        // Must run before SetFriendAvatar, which indexes this table.
        StoneTableData = (Dictionary<int, DRTileData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.StoneAreaTable);
    }

    public void SetFriendAvatar(int index) {
        if(Application.loadedLevelName == "tutorial")
            return;

        // Index picks both the chunk passed to GetRTS and its bands; index 2 gives bands 20 to 29,
        // covering 500 to 749 meters.
        int basemeter = index * 250 / Constants.AvatarInstallPeriod;                                //MAP 하나당은 250 미터이고, 2.5미터 있는데 중에 1개씩 친구의 스톤이 있으면 된다.
        int meterCount = 10;
        for(int i = basemeter; i < basemeter + meterCount; ++i) {
            if(realAvatarInfoList.ContainsKey(i)) {
                // A ranker at 530 meters lands in column 530 % 250 = 30 of its chunk.
                int meters = realAvatarInfoList[i].meters;
                int chunkLoadSize = 250;
                int cols = meters % chunkLoadSize; // column of current block (in range 0 ~ 249)
                
                List<int> availableStones = new List<int>();
                int availableCount = 0;
                // Scans rows 0 to 12 of that column; only tiles holding a stone of table type
                // normal or count-skin become candidates.
                for(int j = 0; j < 13; ++j) {
                    TileData tTileData = DRGameMgr.instance.GetRTS(index).GetTile(cols, j);

                    if(tTileData != null && tTileData.HasGameObject && tTileData.gameObject != null) {
                        DRStone tStone = tTileData.gameObject.transform.GetChild(0).GetComponent<DRStone>();

                        if(tStone != null) {
                            if(StoneTableData[tStone.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL
                                || StoneTableData[tStone.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN) {
                                availableStones.Add(j);
                                ++availableCount;
                            }
                        }
                    }
                }

                // With no candidate stone in the column, this band gets no avatar.
                if(availableStones.Count == 0) {
                    availableStones.Clear();
                    availableStones = null;
                    continue;
                }

                UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
                int currIndex = UnityEngine.Random.Range(0, availableCount);
                int rowAvatar = availableStones[currIndex];
                availableStones.Clear();
                availableStones = null;
                TileData tempTileData = DRGameMgr.instance.GetRTS(index).GetTile(cols, rowAvatar);


                // The new tile copies the chosen tile's parent and local transform, so it sits
                // exactly where the stone was.
                Vector3 tempPos = tempTileData.gameObject.transform.localPosition;
                Vector3 tempRot = tempTileData.gameObject.transform.localEulerAngles;
                Vector3 tempScale = tempTileData.gameObject.transform.localScale;

                GameObject newGo = Instantiate(avatarTileObject) as GameObject;
                newGo.transform.parent = tempTileData.gameObject.transform.parent;
                newGo.transform.localPosition = tempPos;
                newGo.transform.localEulerAngles = tempRot;
                newGo.transform.localScale = tempScale;

                TileData newTileData = new TileData();
                newTileData.Clear();
                newTileData.brush = null;
                newTileData.gameObject = newGo;
                newTileData.Empty = false;

                DRStone newTileStone = newGo.transform.GetChild(0).GetComponent<DRStone>();
                // Relies on avatarTileObject having a DRStone on its first child.
                newTileStone.LoadKakaoAvatarImage(realAvatarInfoList[i].ImageUrl);
                
                // Writing the new TileData into the same cell puts the avatar tile in the stone's
                // place in the tile system.
                DRGameMgr.instance.GetRTS(index).SetTile(cols, rowAvatar, newTileData);
                newTileData = null;
            }
        }
    }
}
