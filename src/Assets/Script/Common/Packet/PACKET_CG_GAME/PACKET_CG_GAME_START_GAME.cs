/*
 * Start and end of a play session. The start request (index 1) sends the chosen character, pet,
 * booster effect, booster stock, relics, level and friend choice. Its reply (index 2) returns the
 * profile, a game key, and the friend character's current levels and expiry. The end request
 * (index 3) reports experience, depth and per-kind break and cost blocks. Its reply (index 4)
 * returns refreshed profile, equipment and items, plus base and bonus experience, gold and score
 * figures.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_START_GAME_SYN  --- Game→Server　Gameスタートのリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_START_GAME_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// C# runs the two seven-element array initializers first, then the base constructor that
        /// sets Category, then this body. As a result, m_BoosterItemIndex and m_iRelicIndex are
        /// never null on a new request, and the booster array's seven slots match the seven booster
        /// kinds listed beside it.
        /// </summary>
        public  PACKET_CG_GAME_START_GAME_SYN() { m_PacketIndex =  1; }

        // キャラクター
        public int  m_iCharacterIndex;          // 現在使用中のキャラクター（iPlayCharacterIndexのこと） 

        // 07/03 ペット
        public int  m_iPetIndex;                // 現在使用中のペット（iCurrentPet　のこと）

        // 携帯電話用ブースター
        public int  m_iBoosterEffect;           // プレイ中出現するブースター切り替えメニューで使用中のブースター効果

        // 所持アイテム（※AddCostに含められない情報の送信用）
        public int[]  m_BoosterItemIndex = new int[ 7 ]; // ブースター所持数[HP,冷却,DRILL,OXY,金発掘,ゴースト,レリック発見]

        // アイテム効果対象外のベース能力値
        public int  m_Level;                    // キャラレベル

        /// <summary>
        /// A long, the same width as the inherited m_UserNo. It stays 0 when not set.
        /// </summary>
        public long  m_DestUserNo;              // 死亡した仲間の情報

        // フレンドキャラクター
        public int   m_iFriendCharacterIndex;   // フレンドのキャラクターのID

        // 07/03 レリック
        public int[]    m_iRelicIndex = new int[ 7 ]; // 現在使用中のレリック（cbUsingRelic）

        /// <summary>
        /// Unlike the two arrays above, this one is not allocated, so it stays null unless the
        /// sender assigns it.
        /// </summary>
        public int[]    m_HeldFunction;         // 現在発動中の保有効果
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_START_GAME_ACK  --- Server→Game　Gameスタートの返信
//
    [Serializable]
    public class PACKET_CG_GAME_START_GAME_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_START_GAME_ACK(){ m_PacketIndex =  2; }

        public CS_MEMBER_INFO m_MemberInfo;             // キャラクターのプロフィール情報

        /// <summary>
        /// Arrives only in this reply; the end-game request below has no field for it.
        /// </summary>
        public int  m_GameKey;                          // WebRankingで使用（ゲームキー）

        // フレンドキャラクター最新 パラメーター
        public int m_FriendCharacterIndex;              // フレンドのキャラクターのID
        public int m_FriendHPLevel;                     // HPの強さ
        public int m_FriendOxyLevel;                    // 酸素の強さ
        public int m_FriendDrillLevel;                  // ドリルの強さ
        /// <summary>
        /// A DateTime field. If the server leaves it unset, it holds default(DateTime), the
        /// earliest value the type can represent.
        /// </summary>
        public DateTime m_FriendExpireTime;             // フレンドの有効期限
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_END_GAME_SYN  --- Game→Server　ゲーム終了リクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_END_GAME_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_END_GAME_SYN(){ m_PacketIndex =  3; }

        // 11/30 追加 -->
        public int  m_iCumulativeExp;            // 獲得経験値
        /// <summary>
        /// A short, so the depth reported here cannot exceed 32767.
        /// </summary>
        public short m_Depth;                   // ゲームの最深到達深度

        /// <summary>
        /// The four CS_GET_PRODUCT_INFO arrays are not allocated by the constructor and stay null
        /// until filled. The receiver has to handle null as well as an empty block.
        /// </summary>
        public CS_GET_PRODUCT_INFO[] m_Mineral;        // 鉱物コスト情報用ブロック

        public CS_GET_PRODUCT_INFO[] m_StoneArea;      // 石エリア破壊情報ブロック

        public CS_GET_PRODUCT_INFO[] m_Monster;        // モンスター破壊情報ブロック

        public CS_GET_PRODUCT_INFO[] m_ChangeState;    // ギア状態変化コスト情報ブロック

        public int  m_iAvatarBreakScore;            // 12/05 Monster、Stone以外のアバターを壊した合計スコア

        // 21/12/06 スコアボーナス関連情報の追加 -->
        public int m_iAvatarBreakCount;             // Monster、Stone以外のアバターを壊した回数
        public int m_iFeverCount;                   // フィーバーしたことがある回数                   
        public int m_iOxyLineCount;                 // アイテム以外での残り酸素10%になったことある回数
        public int m_iItemBoxCount;                 // 宝箱を破壊した回数
        /// <summary>
        /// Holds no game data and only reserves space after the bonus counters. Removing it changes
        /// the packet's field layout.
        /// </summary>
        public int m_Dummy;                         // Padding確保
        // <--  21/12/06 スコアボーナス関連情報の追加 
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_END_GAME_ACK  --- Server→Game　ゲーム終了の返信
//
    [Serializable]
    public class PACKET_CG_GAME_END_GAME_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_END_GAME_ACK(){ m_PacketIndex =  4; }
        public CS_MEMBER_INFO m_MemberInfo;         // キャラクターのプロフィール情報

        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // キャラクターの装備情報
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報

        public int  m_iOverCount;                   // 取ったレリックが過去記録を超えた個数
        public int  m_iBaseExp;                     // 基礎獲得経験値
        public int  m_iBaseScore;                   // 基礎獲得スコア
        public int  m_iBaseGold;                    // 基礎スコアによる補正後獲得金額

        public int  m_iRelicCount;                  // 獲得したレリック総数

        //-------------- 経験値 -> ゴールドの順に算出 ---------------

        public int  m_iAddExpCharacter;             // キャラ装備加算経験値
        /// <summary>
        /// The m_iAddExp and m_iAddGold fields break bonuses down by source: character, pet,
        /// booster, relic and held effect. No total is sent, so any total shown has to be built
        /// from the base values and these pairs.
        /// </summary>
        public int  m_iAddGoldCharacter;            // キャラ装備加算獲得金額

        public int  m_iAddExpPet;                   // ペット加算経験値
        public int  m_iAddGoldPet;                  // ペット加算獲得金額

        public int  m_iAddExpItem;                  // ブースター加算経験値
        public int  m_iAddGoldItem;                 // ブースター加算獲得金額

        public int  m_iAddExpRelic;                 // レリック加算経験値
        public int  m_iAddGoldRelic;                // レリック加算獲得金額

        public int  m_iAddExpHeld;                  // 保有効果加算経験値
        public int  m_iAddGoldHeld;                 // 保有効果加算獲得金額

        //-------------- スコア加工の順に算出 ---------------
        public int  m_iAddScoreLevel;               // レベル差ボーナスによるスコア増分値
        /// <summary>
        /// Together with m_iAddScoreLevel, this is a score increment that arrives separately from
        /// m_iBaseScore.
        /// </summary>
        public int  m_iAddScoreItem;                // ブースターボーナスによるスコア増分値

        public int  m_iAvatarBreakScore;            // 12/05 Monster、Stone以外のアバターを壊した合計スコア

        // 12/21 イベント情報 追加
        public int m_iEventExp;                      // 12/21追加 イベント内経験値
        public int m_iEventGold;                     // 12/21追加 イベント内金額
        /// <summary>
        /// The three event values are sent separately from the regular experience, gold and relic
        /// figures above.
        /// </summary>
        public int m_iEventRelicCount;               // 12/21追加 イベント内レリック数

        // 01/04 Depth計算変更
        public int m_iDepthScore;                    // 01/04追加 Depthスコア
    };
}
