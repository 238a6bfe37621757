/*
 * Declares the serializable groups of NGUI widget and GameObject references used by the
 * DRClickRanking component: last-week ranking rows, a user detail panel, page buttons with their
 * label sprites, and an invite panel. The types hold only fields, and no logic runs here. As
 * [System.Serializable] nested classes, their public fields are saved by Unity and filled in the
 * Inspector wherever another part of this partial class declares fields of these types.
 */
using UnityEngine;
using LitJson;
using System;

public partial class DRClickRanking : MonoBehaviour
{
    [System.Serializable]
    public class LastWeekRankingChild
    {
        public GameObject User_Info;          // 用户信息基座
        public UILabel NameLabel;
        public UITexture Pic_Sprite;
        /// <summary>
        /// The initializer gives ten slots, but each element stays null until it is assigned in the
        /// Inspector, and an array length saved with the object replaces this one.
        /// </summary>
        public UISprite[] ScoreSprite = new UISprite[10];
    }

    [System.Serializable]
    public class LastWeekRanking
    {
        /// <summary>
        /// Four rows by default. As with every array initializer here, the length saved in the
        /// scene or prefab takes precedence.
        /// </summary>
        public LastWeekRankingChild[] UserInfo = new LastWeekRankingChild[4];
        public GameObject lacalUserRank;
        /// <summary>
        /// Unlike ScoreSprite, this holds plain GameObjects rather than sprites, with eight slots
        /// by default.
        /// </summary>
        public GameObject[] localUserScoreSprite = new GameObject[8];
        public UILabel join_Friend, Win_Friend, PresentPoint;   // 好友邀请comment背景板
    }

    [System.Serializable]
    public class Show_User_Info
    {
        public GameObject THIS;
        public UILabel nickName;              // 新手限界一觉醒!
        public UILabel Char_LV;               // LV. 22
        public UILabel Char_name;             // 新生碎片・フー
        public UILabel Pet_LV;                // LV. 2
        public UILabel Pet_name;              // 芙莉亚拉 
        public UISprite Relic_1;
        public UISprite Relic_2;
        public UISprite Relic_3;

        public UILabel User_LV;               // 用户等级
        public UITexture User_Photo;          // 用户头像(photo)
        public UILabel Best_Score;            // 最佳score
        public UILabel Best_Depth;            // 最深depth

        public GameObject obj_Char_Position;
        /// <summary>
        /// These position, scale and rotation values are only initializer defaults, and values
        /// saved on the component replace them. A 180 degree Y rotation turns the object to face
        /// the opposite way.
        /// </summary>
        public Vector3 Char_Position = new Vector3(-410, 75, 0);
        public Vector3 Char_Scale = new Vector3(650, 650, 1);
        public Vector3 Char_Rotate = new Vector3(0, 180, 0);

        public GameObject obj_Pet_Position;
        public Vector3 Pet_Position = new Vector3(56, 50, 0);
        public Vector3 Pet_Scale = new Vector3(650, 650, 1);
        public Vector3 Pet_Rotate = new Vector3(0, 180, 0);

        public GameObject Btn_Friend_01;      // 看看ta 按钮
    }

    [System.Serializable]
    public class RankingButtonInfo
    {
        [System.Serializable]
        public class Page_Label_1
        {
            public GameObject THIS;

            public Transform Position_1;
            public Transform Position_2;
            public Transform Position_3;
            public Transform Position_4;
            public Transform Position_5;

            public UISprite page_Label_1;
            public UISprite page_Label_2;
            public UISprite page_Label_3;
            public UISprite page_Label_4;
            public UISprite page_Label_5;
        }

        [System.Serializable]
        public class Page_Label_2
        {
            public GameObject THIS;

            public Transform Position_1;
            public Transform Position_2;
            public Transform Position_3;
            public Transform Position_4;
            public Transform Position_5;

            /// <summary>
            /// Ten sprites against five position transforms; the two-digit suffixes pair two
            /// sprites with each position number.
            /// </summary>
            public UISprite page_Label_11;
            public UISprite page_Label_12;
            public UISprite page_Label_21;
            public UISprite page_Label_22;
            public UISprite page_Label_31;
            public UISprite page_Label_32;
            public UISprite page_Label_41;
            public UISprite page_Label_42;
            public UISprite page_Label_51;
            public UISprite page_Label_52;
        }

        [System.Serializable]
        public class Page_Label_3
        {
            public GameObject THIS;

            public Transform Position_1;
            public Transform Position_2;
            public Transform Position_3;
            public Transform Position_4;
            public Transform Position_5;

            /// <summary>
            /// Fifteen sprites against five positions, three per position by the suffix pattern 101
            /// to 503.
            /// </summary>
            public UISprite page_Label_101;
            public UISprite page_Label_102;
            public UISprite page_Label_103;
            public UISprite page_Label_201;
            public UISprite page_Label_202;
            public UISprite page_Label_203;
            public UISprite page_Label_301;
            public UISprite page_Label_302;
            public UISprite page_Label_303;
            public UISprite page_Label_401;
            public UISprite page_Label_402;
            public UISprite page_Label_403;
            public UISprite page_Label_501;
            public UISprite page_Label_502;
            public UISprite page_Label_503;
        }

        /// <summary>
        /// Two colours for the selected and unselected states; like the other fields, they come
        /// from the Inspector unless code sets them.
        /// </summary>
        public Color Selected_Color, Original_Color;
        public GameObject Btn_1st, Btn_Last;
        public GameObject Btn_Left, Btn_Right, Btn_Left_Middle, Btn_Right_Middle;
        /// <summary>
        /// Nine x offsets rising from -125 to 156 with alternating odd and even names. Consecutive
        /// gaps run 33 to 37 units: for example, -125 to -92 is 33 and 83 to 120 is 37.
        /// </summary>
        public float fOddButton_1 = -125.0f; // 点击第一次的时候各自的位置
        public float fEvenButton_1 = -92.0f;
        public float fOddButton_2 = -57.0f;
        public float fEvenButton_2 = -22.0f;
        public float fOddButton_3 = 12.0f;
        public float fEvenButton_3 = 48.0f;
        public float fOddButton_4 = 83.0f;
        public float fEvenButton_4 = 120.0f;
        public float fOddButton_5 = 156.0f;

        public Page_Label_1 page_Label_1;
        public Page_Label_2 page_Label_2;
        public Page_Label_3 page_Label_3;
    }

    [System.Serializable]
    public class InvitePanel
    {
        public GameObject THIS;
        public GameObject Black_BG;

        /// <summary>
        /// Four separate sprite fields rather than an array, so each slot is addressed by name.
        /// </summary>
        public UISprite Num1;
        public UISprite Num2;
        public UISprite Num3;
        public UISprite Num4;
    }

    /// <summary>
    /// The explicit values 0 to 2 let a member be cast straight to an int index starting at zero.
    /// </summary>
    private enum CiperKind
    {
        Child_Cipher_Pos_1 = 0,
        Child_Cipher_Pos_2 = 1,
        Child_Cipher_Pos_3 = 2,
    }
}
