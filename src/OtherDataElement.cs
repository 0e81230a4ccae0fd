/*
 * Defines item and job master records and the loaders that fill them from binary master data.
 * ItemElementBase holds one item's raw fields and works out every category check from two bytes,
 * itemKind and itemsubKind. It also uses global lookup tables to build its description text and
 * its trial-element info. The data classes override Create, which reads element_count records from
 * a FileDataInputStream, seeking to each record and reading its fields in a fixed order. JobData
 * also merges a second binary of default avatar parts and answers job-tree queries through
 * formerJobId and jobRank, while LeagueGvRankingRewardData filters reward rows by ranking mode.
 */
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// One item master record. Most properties are pure checks over itemKind and itemsubKind, so
/// setting those two bytes decides every is* answer. A few members also read global tables: the
/// trial-element methods, the description getter and the constants used for limit text.
/// </summary>
public class ItemElementBase
{
    /// <summary>
    /// Holds only WEAPON, with value 2, which is the same number as NewItemKind.WEAPON.
    /// </summary>
    public enum ItemKind : byte
    {
        WEAPON = 2
    }

    /// <summary>
    /// Values are implicit from 0: ASTERISK 0, USE 1, WEAPON 2, ARMOR 3, COLLECTION 4, QUEST 5,
    /// AVATAR_WEAPON 6, AVATAR_ARMOR 7. The properties below cast these values to byte and compare
    /// them with itemKind.
    /// </summary>
    public enum NewItemKind : byte
    {
        ASTERISK,
        USE,
        WEAPON,
        ARMOR,
        COLLECTION,
        QUEST,
        AVATAR_WEAPON,
        AVATAR_ARMOR,
    }

    /// <summary>
    /// アイテム装備性別.
    /// </summary>
    public enum EquipGender : byte
    {
        ASTERISK,
        MAN,
        WOMAN
    }

    /// <summary>
    /// アイテム装備可否.
    /// </summary>
    public enum Propriety : byte
    {
        MARU,
        BATSU
    }

    /// <summary>
    /// NewItemのItemsubKind.
    /// </summary>
    public enum NewItemSubKind : byte
    {
        /// <summary>
        /// Sub-kind numbers are shared between groups: weapon types use 1 to 19, armor slots reuse
        /// 1 to 4, RECOVERY 13 equals TWO_HAND_SPEAR and STATUS_RESET 15 equals KATANA. A sub-kind
        /// only has meaning together with itemKind, which is why the weapon and armor checks below
        /// also test the kind.
        /// </summary>
        ASTERISK = 0,                  // 0:それ以外(システム管理等に使用する特別なアイテム)
        SHORT_SWORD = 1,
        SWORD = 2,
        TWO_HAND_SWORD = 3,
        BLUNT = 4,
        AX = 5,
        GUN = 6,
        TWO_HAND_BOW = 7,
        CANE = 8,
        BOW = 9,
        TWO_HAND_GUN = 10,
        TWO_HAND_BLUNT = 11,
        TWO_HAND_AX = 12,
        TWO_HAND_SPEAR = 13,
        SPEAR = 14,
        KATANA = 15,
        TWO_HAND_KATANA = 16,
        MAGIC_TOOL = 17,
        KNUCKLE = 18,
        ONE_HAND_CANE = 19,
        /// <summary>
        /// HEAD, TOP_BODY, UNDER_BODY and ACCESSORY have the same values as SHORT_SWORD, SWORD,
        /// TWO_HAND_SWORD and BLUNT. Casting the byte 2 to this enum therefore cannot tell a sword
        /// from a top-body slot.
        /// </summary>
        HEAD = 1,
        TOP_BODY = 2,
        UNDER_BODY = 3,
        ACCESSORY = 4,
        RECOVERY = 13,                 // 13:回復 HP など
        STATUS_RESET = 15,             // 15:状態解除
        BAG_LIMIT_EXPAND = 22,         // 22:アイテムボックス拡張
        GARAGE_LIMIT_EXPAND = 23,      // 23:馬小屋拡張
        REVIVAL = 24,                  // 24:死に戻り
        WEIGHT_LIMIT_EXPAND = 25,      // 25:重量拡張
        DROP_UP = 33,                  // 33:ドロップ率上昇
        SKILL_RESET = 34,              // 34:スキルポイントリセットボタン
        RANDOM_BOX = 35,               // 35:ランダム宝箱
        SETS_BOX = 36,                 // 36:指定宝箱
        ELEMENT_GRANR = 39,            // 39:属性強化ジェム
        ELEMENT_STRENGTHENING = 40,    // 40:属性強化
        EQ_LV_RELEASE = 41,            // 41:装備Lv制限解放
        JEWEL = 42,                    // 42:宝玉スロット追加
        SLOT_DETACH = 43,              // 43:スロット外し(宝玉、ルーンストーン兼用)
        SLOT_UNLOCK = 44,              // 44:スロット解放(宝玉、ルーンストーン兼用)
        SLOT_ATTACH_WEAPON = 45,       // 45:武器にスロット装着※未使用
        SLOT_ATTACH_HEAD = 46,         // 46:頭にスロット装着※未使用
        SLOT_ATTACH_TOP_BODY = 47,     // 47:胸にスロット装着※未使用
        SLOT_ATTACH_UNDER_BODY = 48,   // 48:腰にスロット装着※未使用
        SLOT_ATTACH_ARMOR = 49,        // 49:防具にスロット装着※未使用
        SLOT_ATTACH_ALL = 50,          // 50:全てにスロット装着
        SLOT_ATTACH_BODY = 51,         // 51:ボディにスロット装着
        SHIELD = 52,                   // 52:盾
        SLOT_ATTACH_SHIELD = 53,       // 53:盾にスロット装着※未使用
        COLLECT_BOOK_COPY_PAPER = 54,  // 54:図鑑コピー用紙
        EQUIP_EVO_SUCCESS_ITEM = 55,   // 55:装備進化成功
        PET_ITEM = 56,                 // 56:ペット
        PET_FOOD = 57,                 // 57:ペットのエサ
        USER_RAID_START = 58,          // 58:クエストを設定消費
        EQUIP_AROUSAL_SUCCESS_ITEM = 60, // 60:装備覚醒成功
        COMPOSITE_HEAD_TOP_UNDER = 61,  // 61:じゃんくすいしょう
        COMPOSITE_HEAD_TOP = 62,  // 62:じゃんくすいしょう・あたま&ボディ
        COMPOSITE_TOP_UNDER = 63,  // 63:じゃんくすいしょう・ボディ&あし
        CRYSTALCASE_FRAME_EXPAND = 64, // 64:クリスタルボックスのフレーム拡張
        LEAGUE_STAMINA_RECOVER = 66,  // 66:リーグ用のスタミナ回復
        VOICE = 67,  // 67:オトモ用ボイス
        EMOTION = 68,  // 68:オトモ用感情表現
        HOUSING_MATERIAL = 69,  // 69:ハウジング用素材アイテム
        GUILD_FURNITURE = 70,  // 70:ギルド家具アイテム
        GUILD_ROOM_SHORT_TIME = 71,  // 71:ギルドルーム一時利用アイテム
        COMPOSITE_ALL = 72,  // 72:じゃんくすいしょう・全部
        ELEMENT_STRENGTHENING2 = 74,  // 74:属性強化2
        CHANGE_REINCARNATION_BONUS_SKILL = 75,  // 75:転生時ボーナススキル選択変更アイテム
        ELEMENTCASE_FRAME_EXPAND = 77,    // 77:エレメントボックスのフレーム拡張
        CHARACTER_NAME_CHANGE = 80,    // 80:キャラクター名変更券カテゴリ
        RESTORATION_DELETED_CHARACTER = 81,    // 81:削除キャラ復活カテゴリ
        SELL_ITEM = 85,    // 85:売却アイテム用カテゴリ
        ENHANCE_STONE = 86,    // 86:強化石カテゴリ
        GP_EXCHANGE = 87,    // 87:GPと交換カテゴリ
        GENDER_CHANGE = 88,    // 88:性別変更カテゴリ
        DEFENSE_STAMINA_RECOVER = 89,  // 89:防衛スタミナ回復アイテムカテゴリ
        OTHER = 99,    // 99:その他
    }

    /// <summary>
    /// These public fields are filled from master data. The checks below read only itemKind,
    /// itemsubKind, randomstatus_id, isAstra, generalValue1, fixing_owner_flg and itemNo.
    /// </summary>
    public int itemNo;                      /* アイテム番号 */
    public string enDescription;            /* 英語の説明文 */
    public string jpName;                   /* 日本語名 */
    /// <summary>
    /// Holds the raw description as it was assigned. The public jpDescription getter never returns
    /// it as is; it always builds a new string starting from this text.
    /// </summary>
    private string _jpDescription;          /* 日本語の説明文 */
    public string hurigana;                 /* フリガナ */
    public byte itemKind;                  /* アイテム種別 */
    public byte itemsubKind;               /* アイテムサブ種別 */
    public byte isTrade;                   /* 譲渡不可フラグ */
    public byte isSale;                    /* 販売不可フラグ */
    public byte isDeposit;                 /* 預り不可フラグ */
    public byte isShortCut;                /* ショートカット登録不可フラグ */
    public byte maxStack;                  /* 最大保持数 */
    public byte itemLv;                    /* アイテムレベル */
    public short weight;                    /* 重さ */
    public int buyPrice;                    /* アイテム値段 */
    public int sellPrice;                   /* アイテム売値 */
    public byte hpAutoRepairInterval;      /* 自然 HP回復の間隔 */
    public byte hpAutoRepairAmount;        /* 自然 HP回復の量 */
    public byte spAutoRepairInterval;      /* 自然 SP回復の間隔 */
    public byte spAutoRepairAmount;        /* 自然 SP回復の量 */
    public short minATK;                    /* 最低攻撃力 */
    public short maxATK;                    /* 最大攻撃力 */
    public short minMATK;                   /* 最低魔法攻撃力 */
    public short maxMATK;                   /* 最大魔法攻撃力 */
    public short DEF;                       /* 防御力 */
    public short MDEF;                      /* 魔法防御力 */
    public short HIT;                       /* 命中率 */
    public short adjustHP;                  /* HP増減 */
    public short adjustSP;                  /* SP増減 */
    public short adjustSTR;                 /* STR増減 */
    public short adjustINT;                 /* INT増減 */
    public short adjustVIT;                 /* VIT増減 */
    public short adjustMEN;                 /* MEN増減 */
    public short adjustDEX;                 /* DEX増減 */
    public short equipLv;                   /* 装備レベル */
    public bool[] equipJobs;                /* 装備可能職業リスト */
    public byte gender;                    /* 装備される性別 */
    public string modelPath;                /* モデルパス */
    public string modelPathMan;             /* 男の時の装備モデルパス */
    public string modelPathWoman;           /* 女の時の装備モデルパス */
    public string iconPath;                 /* アイコンパス */
    public byte isHairDisp;                /* 頭装備時に、髪を表示するか */
    public bool isFaceDisp;                 /* 頭装備時に、顔を表示するか */
    public int upgExp;                      /* 強化素材に入れた時の経験値 */
    public short upgMaxLv;                  /* 強化限界レベル */
    public float upgPhysicUpVal;
    public float upgMagicUpVal;
    public float upgHpUpVal;
    public float upgSpUpVal;
    /// <summary>
    /// For slot-attach items, jpDescription uses this value as the key into the slot buff table.
    /// </summary>
    public int generalValue1;
    public int generalValue2;
    public int paymentValue;
    public string script;
    public float cooltime;                  /* 使用時のクールタイム */
    public short atk_critical;              /* 攻撃力クリティカル値 */
    public bool dualEquip;                  /* 二刀流装備可能か */
    public string modelPath2;               /* モデルパス */
    public string modelPathMan2;            /* 男の時の装備モデルパス */
    public string modelPathWoman2;          /* 女の時の装備モデルパス */
    public int modelGroupID;
    public bool isRecycle;
    public bool isTradeMaster;
    public byte rare;                      /* レア度 */
    /// <summary>
    /// Any value above zero makes isRandomStatusItem true; zero or a negative value means no random
    /// status.
    /// </summary>
    public int randomstatus_id;              /* ランダムステータス付加効果ID */
    public bool isAstra;                    /* アストラ付与済フラグ */
    /// <summary>
    /// When set, JpNameWithColor wraps the name in colour tags.
    /// </summary>
    public bool fixing_owner_flg;
    public int recyclePoint;

    public ItemElementBase()
    {
    }

    /// <summary>
    /// True for exactly four kinds: WEAPON, ARMOR, AVATAR_WEAPON and AVATAR_ARMOR.
    /// </summary>
    public bool isEquipItem
    {
        get
        {
            return isWeaponCategory || isArmorCategory;
        }
    }

    public bool isWeapon
    {
        get
        {
            return itemKind == (byte)NewItemKind.WEAPON;
        }
    }

    public bool isArmor
    {
        get
        {
            return itemKind == (byte)NewItemKind.ARMOR;
        }
    }



    /// <summary>
    /// アバター専用の武器か
    /// </summary>
    public bool isAvatarWeapon
    {
        get
        {
            return itemKind == (byte)NewItemKind.AVATAR_WEAPON;
        }
    }

    /// <summary>
    /// アバター専用の防具か.
    /// </summary>
    public bool isAvatarArmor
    {
        get
        {
            return itemKind == (byte)NewItemKind.AVATAR_ARMOR;
        }
    }

    /// <summary>
    /// アバター専用のアイテムか
    /// </summary>
    public bool isAvatar
    {
        get
        {
            return itemKind == (byte)NewItemKind.AVATAR_WEAPON || itemKind == (byte)NewItemKind.AVATAR_ARMOR;
        }
    }

    public bool isUseItem
    {
        get
        {
            return itemKind == (byte)NewItemKind.USE;
        }
    }

    public bool isCollectItem
    {
        get
        {
            return itemKind == (byte)NewItemKind.COLLECTION;
        }
    }

    /// <summary>
    /// Every weapon sub-type check below is built on this, so avatar weapons count as weapons of
    /// their sub-type.
    /// </summary>
    public bool isWeaponCategory
    {
        get
        {
            return isWeapon || isAvatarWeapon;
        }
    }

    /// <summary>
    /// Armor slot, jewel and composite checks are built on this, so avatar armor counts as armor
    /// for them.
    /// </summary>
    public bool isArmorCategory
    {
        get
        {
            return isArmor || isAvatarArmor;
        }
    }

    /// <summary>
    /// Each weapon sub-kind check also requires a weapon or avatar weapon kind, because the same
    /// numbers mean armor slots elsewhere.
    /// </summary>
    public bool isShortSword
    {
        get
        {
            // Example: itemKind ARMOR (3) with itemsubKind 1 gives false here, while isHead gives
            // true for the same item.
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.SHORT_SWORD);
        }
    }

    public bool isSword
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.SWORD);
        }
    }

    public bool isTwoHandSword
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_SWORD);
        }
    }

    public bool isBlunt
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.BLUNT);
        }
    }

    public bool isTwoHandBlunt
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_BLUNT);
        }
    }

    public bool isAxe
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.AX);
        }
    }

    public bool isTwoHandAxe
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_AX);
        }
    }

    public bool isGun
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.GUN);
        }
    }

    public bool isTwoHandGun
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_GUN);
        }
    }

    public bool isBow
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.BOW);
        }
    }

    public bool isTwoHandBow
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_BOW);
        }
    }

    public bool isCane
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.CANE);
        }
    }

    public bool isSpear
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.SPEAR);
        }
    }

    public bool isTwoHandSpear
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_SPEAR);
        }
    }

    public bool isKatana
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.KATANA);
        }
    }

    public bool isTwoHandKatana
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.TWO_HAND_KATANA);
        }
    }

    public bool isMagicTool
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.MAGIC_TOOL);
        }
    }

    public bool isKnuckle
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.KNUCKLE);
        }
    }

    public bool isOneHandCane
    {
        get
        {
            return (isWeaponCategory && itemsubKind == (byte)NewItemSubKind.ONE_HAND_CANE);
        }
    }

    /// <summary>
    /// The melee list (12 sub-kinds) and the range list in isRangeWeapon (7 sub-kinds) cover values
    /// 1 to 19 with no overlap. A weapon-category item with a sub-kind in that range is exactly one
    /// of the two; sub-kind 0 or above 19 is neither.
    /// </summary>
    public bool isMeleeWeapon
    {
        get
        {
            return (isShortSword || isSword || isTwoHandSword || isBlunt || isTwoHandBlunt || isAxe || isTwoHandAxe || isSpear || isTwoHandSpear || isKatana || isTwoHandKatana || isKnuckle);
        }
    }

    public bool isRangeWeapon
    {
        get
        {
            // Cane, one-hand cane and magic tool count as range weapons; isPhyRangeWeapon and
            // isMagRangeWeapon split this set.
            return (isGun || isTwoHandGun || isBow || isTwoHandBow || isCane || isMagicTool || isOneHandCane);
        }
    }
    /// <summary>
    /// CANE (8) counts as two-handed but ONE_HAND_CANE (19) does not. A cane is therefore both a
    /// range weapon and a two-handed weapon.
    /// </summary>
    public bool isTwoHandWeapon
    {
        get
        {
            return
            (isTwoHandSword
            || isTwoHandBlunt
            || isTwoHandAxe
            || isTwoHandSpear
            || isTwoHandKatana
            || isTwoHandGun
            || isTwoHandBow
            || isCane);
        }
    }

    /// <summary>
    /// In effect this is gun, two-hand gun, bow and two-hand bow, because it is the range set with
    /// the three magic sub-kinds removed.
    /// </summary>
    public bool isPhyRangeWeapon
    {
        get
        {
            return (isRangeWeapon && !isMagicTool && !isCane && !isOneHandCane);
        }
    }
    /// <summary>
    /// True only for magic tool, cane and one-hand cane, the complement of isPhyRangeWeapon within
    /// the range set.
    /// </summary>
    public bool isMagRangeWeapon
    {
        get
        {
            return (isRangeWeapon && (isMagicTool || isCane || isOneHandCane));
        }
    }

    public bool isHead
    {
        get
        {
            // Slot checks go through isArmorCategory, so an AVATAR_ARMOR item with sub-kind 1 is
            // also a head item.
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.HEAD);
        }
    }

    public bool isTop
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.TOP_BODY);
        }
    }

    public bool isBottom
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.UNDER_BODY);
        }
    }
    public bool isAccessory
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.ACCESSORY);
        }
    }

    public bool isShield
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.SHIELD);
        }
    }

    /// <summary>
    /// 宝玉.
    /// </summary>
    public bool isJewel
    {
        get
        {
            // JEWEL (42) counts only on armor-category items; an item of another kind with
            // sub-kind 42 gives false.
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.JEWEL);
        }
    }

    /// <summary>
    /// 複合いしょう（あたまボディあし）.
    /// </summary>
    public bool isCompositeHTU
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.COMPOSITE_HEAD_TOP_UNDER);
        }
    }

    /// <summary>
    /// 複合いしょう（あたまボディ）.
    /// </summary>
    public bool isCompositeHT
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.COMPOSITE_HEAD_TOP);
        }
    }

    /// <summary>
    /// 複合いしょう（ボディあし）.
    /// </summary>
    public bool isCompositeTU
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.COMPOSITE_TOP_UNDER);
        }
    }

    /// <summary>
    /// 複合いしょう 全部
    /// </summary>
    public bool isCompositeALL
    {
        get
        {
            return (isArmorCategory && itemsubKind == (byte)NewItemSubKind.COMPOSITE_ALL);
        }
    }

    public bool isCompositeArmor
    {
        get
        {
            // True for the four composite sub-kinds 61, 62, 63 and 72, and only on armor-category
            // items.
            return (isCompositeHTU || isCompositeHT || isCompositeTU || isCompositeALL);
        }
    }

    public bool isPet
    {
        get
        {
            // This check and the sub-kind checks after it, up to isGenderChangeItem, test only
            // itemsubKind and not itemKind. Any kind with sub-kind 56 answers true here.
            return itemsubKind == (byte)NewItemSubKind.PET_ITEM;
        }
    }

    public bool isUserRaidStart
    {
        get
        {
            return itemsubKind == (byte)NewItemSubKind.USER_RAID_START;
        }
    }

    public bool isVoice
    {
        get
        {
            return itemsubKind == (byte)NewItemSubKind.VOICE;
        }
    }

    public bool isEmotion
    {
        get
        {
            return itemsubKind == (byte)NewItemSubKind.EMOTION;
        }
    }

    public bool isFurniture
    {
        get
        {
            // Unlike the sub-kind-only checks around it, furniture also requires the COLLECTION
            // kind.
            return (itemKind == (byte)NewItemKind.COLLECTION && itemsubKind == (byte)NewItemSubKind.GUILD_FURNITURE);
        }
    }

    /// <summary>
    /// 属性強化.
    /// </summary>
    public bool isElementStrengtheningCategory
    {
        get
        {
            // True for ELEMENT_STRENGTHENING (40) or ELEMENT_STRENGTHENING2 (74);
            // isElementStrengthening2 alone matches only 74.
            return (itemsubKind == (byte)NewItemSubKind.ELEMENT_STRENGTHENING
                || isElementStrengthening2);
        }
    }

    /// <summary>
    /// 属性強化2.
    /// </summary>
    public bool isElementStrengthening2
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.ELEMENT_STRENGTHENING2);
        }
    }

    /// <summary>
    /// 転生時ボーナススキル変更アイテム.
    /// </summary>
    public bool isChangeReincarnationBonusSkill
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.CHANGE_REINCARNATION_BONUS_SKILL);
        }
    }

    /// <summary>
    /// キャラクター名変更券の種類であるかの判定.
    /// </summary>
    public bool isNameChangeItem
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.CHARACTER_NAME_CHANGE);
        }
    }

    /// <summary>
    /// 削除キャラ復活券の種類であるかの判定.
    /// </summary>
    public bool isRestorationCharaItem
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.RESTORATION_DELETED_CHARACTER);
        }
    }

    /// <summary>
    /// 売却アイテム用であるかの判定.
    /// </summary>
    public bool isSellItem
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.SELL_ITEM);
        }
    }

    /// <summary>
    /// GPと交換カテゴリー
    /// </summary>
    public bool isGpExcahngeItem
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.GP_EXCHANGE);
        }
    }

    public bool isEnhanceStoneItem
    {
        get
        {
            return itemsubKind == (byte)NewItemSubKind.ENHANCE_STONE;
        }
    }

    public bool isGenderChangeItem
    {
        get
        {
            return (itemsubKind == (byte)NewItemSubKind.GENDER_CHANGE);
        }
    }

    /// <summary>
    /// スロット装着.
    /// </summary>
    public bool isSlotAttachItem
    {
        get
        {
            // Matches the eight slot-attach sub-kinds 45 to 51 and 53. SLOT_DETACH 43, SLOT_UNLOCK
            // 44 and SHIELD 52 are not included, and the kind is not checked.
            switch ((NewItemSubKind)itemsubKind)
            {
                case NewItemSubKind.SLOT_ATTACH_WEAPON:         // 45:武器にスロット装着※未使用
                case NewItemSubKind.SLOT_ATTACH_HEAD:           // 46:頭にスロット装着※未使用
                case NewItemSubKind.SLOT_ATTACH_TOP_BODY:       // 47:胸にスロット装着※未使用
                case NewItemSubKind.SLOT_ATTACH_UNDER_BODY:     // 48:腰にスロット装着※未使用
                case NewItemSubKind.SLOT_ATTACH_ARMOR:          // 49:防具にスロット装着※未使用
                case NewItemSubKind.SLOT_ATTACH_ALL:            // 50:全てにスロット装着
                case NewItemSubKind.SLOT_ATTACH_BODY:           // 51:ボディにスロット装着
                case NewItemSubKind.SLOT_ATTACH_SHIELD:         // 53:盾にスロット装着※未使用
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool isPrev
    {
        get
        {
            // True for any WEAPON, AVATAR_WEAPON or AVATAR_ARMOR item, and for ARMOR items that
            // are neither accessory nor jewel. Avatar armor is accepted even with the accessory
            // sub-kind, because only the ARMOR kind gets the sub-kind test.
            if (itemKind == (byte)NewItemKind.WEAPON || itemKind == (byte)NewItemKind.AVATAR_ARMOR || itemKind == (byte)NewItemKind.AVATAR_WEAPON || (itemKind == (byte)NewItemKind.ARMOR && itemsubKind != (byte)NewItemSubKind.ACCESSORY && itemsubKind != (byte)NewItemSubKind.JEWEL))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Equipの表示項目の一致確認用.
    /// </summary>
    public bool isEquipUniqueInfo
    {
        get
        {
            // Same rule as isPrev except that the two avatar kinds give false here. Example: an
            // AVATAR_WEAPON sword gives true for isPrev and false here.
            if (isWeapon)
            {
                return true;
            }
            if (isArmor && !isAccessory && !isJewel)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>ランダムステータスアイテムであるかの判定</summary>
    /// <returns>ランダムステータスアイテムの場合は"true"</returns>
    public bool isRandomStatusItem
    {
        get
        {
            return (0 < randomstatus_id);
        }
    }

    /// <summary>
    /// Item種別をIDで返却
    /// </summary>
    public int ItemKindId
    {
        get
        {
            // Packs kind and sub-kind into one number. Example: WEAPON (2) with KATANA (15) gives
            // 2 * 1000 + 15 = 2015. A byte sub-kind is at most 255, below 1000, so distinct pairs
            // never collide.
            return (this.itemKind * 1000) + this.itemsubKind;
        }
    }

    /// <summary>
    /// Item種別(SUB)をIDで返却
    /// </summary>
    public int ItemSubKindId
    {
        get
        {
            return this.itemsubKind;
        }
    }

    /// <summary>
    /// 属性剥ぎ取り試練アイテムか返す
    /// </summary>
    /// <returns></returns>
    public ItemElementFixEquipElement GetElementFixEquipElement()
    {
        // Looks up the trial-element table by itemNo. The helpers below treat a null result as
        // "not a trial item".
        return GlobalResources.GLOBAL_RESOURCES.itemElementFixEquipData.Find(itemNo);
    }

    /// <summary>
    /// 属性剥ぎ取り試練アイテムチェック
    /// </summary>
    /// <returns></returns>
    public bool IsElementFixEquip()
    {
        // Performs a fresh table lookup on every call.
        return GetElementFixEquipElement() != null;
    }

    /// <summary>
    /// 属性強化の属性と同じ属性グループの属性かチェック
    /// </summary>
    public bool IsSameGroupElementFixEquip(ElementType element_type)
    {
        // Returns false when the item has no trial entry; otherwise the entry decides whether
        // element_type is in its element group.
        var is_same_group = false;
        var fix_equip_data = GetElementFixEquipElement();
        if (fix_equip_data != null)
        {
            is_same_group = fix_equip_data.IsSameGroupElement(element_type);
        }
        return is_same_group;
    }

    /// <summary>
    /// 試練の属性アイコンパスを返す
    /// </summary>
    public string GetFixElementIconPath()
    {
        // Returns an empty string, not null, when the item has no trial entry.
        var icon_path = string.Empty;
        var fix_equip_data = GetElementFixEquipElement();
        if (fix_equip_data != null)
        {
            icon_path = fix_equip_data.GetElementIconPath();
        }
        return icon_path;
    }

    /// <summary>
    /// アイテム名の色付きを返す.
    /// </summary>
    public string JpNameWithColor
    {
        get
        {
            // When fixing_owner_flg is set, the name is wrapped between an opening colour tag and
            // the [FFFFFF] tag that follows it; otherwise jpName is returned unchanged.
            return fixing_owner_flg ? "[FFFF00]" + jpName + "[FFFFFF]" : jpName;
        }
    }
    /// <summary>
    /// Item説明文を返却
    /// </summary>
    public string jpDescription
    {
        get
        {
            // Rebuilds the text on every read, starting from the raw description; a null raw
            // description gives an empty builder. Notes are appended in a fixed order: the Astra
            // note, then the random-status note, then either the slot-buff notes or one limit
            // line.
            var text = new StringBuilder(_jpDescription);
            if (isAstra)
            {
                text.Append(StringTable.GetStringTable(StringTable.TableData.ItemDataUI1));
            }
            if (isRandomStatusItem)
            {
                text.Append(StringTable.GetStringTable(StringTable.TableData.ItemDataUI4));
            }

            // スロット装着
            if (isSlotAttachItem)
            {
                // The buff is looked up by generalValue1. When no buff row matches, no slot note
                // is added.
                var buff_element = GlobalResources.GLOBAL_RESOURCES.slotBuffData.find(this.generalValue1);
                if (buff_element != null)
                {
                    // 重複使用が不可
                    if (!buff_element.isOverlap)
                    {
                        // The two slot notes are independent, so one buff can add both, one or
                        // neither.
                        text.Append(StringTable.GetStringTable(StringTable.TableData.SlotBuffDataUI2));
                    }

                    // クリスタルケースに反映されない
                    if (!buff_element.isReflectedCrystalCase)
                    {
                        text.Append(StringTable.GetStringTable(StringTable.TableData.SlotBuffDataUI3));
                    }
                }
            }
            else
            {
                // Only reached for items that are not slot-attach items. Sub-kinds without a case
                // add no line.
                switch (((NewItemSubKind)itemsubKind))
                {
                    case NewItemSubKind.WEIGHT_LIMIT_EXPAND: // 25:重量拡張
                        {
                            // 重量制限MAXの表記
                            var base_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.WEIGHT_LIMIT_BASE) ?? 0;
                            // A constant that is missing counts as 0. Example: base 100 and extend
                            // max 50 are shown as 150 through the ItemDataUI2 format.
                            var extend_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.WEIGHT_EXTEND_MAX) ?? 0;
                            text.AppendFormat(StringTable.GetStringTable(StringTable.TableData.ItemDataUI2), base_limit + extend_limit);
                            break;
                        }
                    case NewItemSubKind.BAG_LIMIT_EXPAND: // 22:アイテムボックス拡張
                        {
                            // 通常所持制限拡張MAXの表記
                            var base_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.BAG_LIMIT_BASE) ?? 0;
                            var extend_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.BAG_LIMIT_EXTEND_MAX) ?? 0;
                            // The bag, garage and both frame cases share the ItemDataUI3 format
                            // and differ only in the number they pass to it.
                            text.AppendFormat(StringTable.GetStringTable(StringTable.TableData.ItemDataUI3), base_limit + extend_limit);
                            break;
                        }
                    case NewItemSubKind.GARAGE_LIMIT_EXPAND: // 23: 馬小屋拡張
                        {
                            // 移動手段制限拡張MAXの表記
                            var base_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.GARAGE_LIMIT_BASE) ?? 40;
                            // Unlike the other cases, a missing garage base falls back to 40.
                            // Example: with no base constant and an extend max of 20, the text
                            // shows 60.
                            var extend_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.GARAGE_LIMIT_EXTEND_MAX) ?? 0;
                            text.AppendFormat(StringTable.GetStringTable(StringTable.TableData.ItemDataUI3), base_limit + extend_limit);
                            break;
                        }
                    case NewItemSubKind.CRYSTALCASE_FRAME_EXPAND: // 64:クリスタルボックスのフレーム拡張
                        {
                            // クリスタルケースフレーム拡張MAXの表記
                            var extend_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.CRYSTALCASE_LIMIT_EXTEND_MAX) ?? 0;
                            // The crystal case line shows only the extend maximum; no base value
                            // is added.
                            text.AppendFormat(StringTable.GetStringTable(StringTable.TableData.ItemDataUI3), extend_limit);
                            break;
                        }
                    case NewItemSubKind.ELEMENTCASE_FRAME_EXPAND: // 77: エレメントボックスのフレーム拡張
                        {
                            // エレメントボックスフレーム拡張MAXの表記
                            var extend_limit = GlobalResources.GLOBAL_RESOURCES.constData.GetIntValueTry(GameConstants.ELEMENTCASE_LIMIT_EXTEND_MAX) ?? 0;
                            // The element box line works like the crystal case: it shows only its
                            // extend maximum.
                            text.AppendFormat(StringTable.GetStringTable(StringTable.TableData.ItemDataUI3), extend_limit);
                            break;
                        }
                }
            }

            return text.ToString();
        }
        set
        {
            // Stores raw text only. Assigning a value read from the getter would keep its appended
            // notes, and the next read would add them again.
            _jpDescription = value;
        }
    }
}

/// <summary>
/// Job master table, kept as an array in file order. Create loads the base records.
/// SetJobAvatarDatBin then fills in default avatar parts, and the query methods walk the array,
/// following formerJobId links up the job tree.
/// </summary>
public class JobData : MasterData<JobElement>
{
    public JobData()
    {
    }
    /// <summary>
    /// Hides the base member but returns the same array, so GetJobIndex and the base.elements reads
    /// elsewhere see identical data.
    /// </summary>
    public new JobElement[] elements
    {
        get
        {
            return base.elements;
        }
    }

    /// <summary>
    /// Reads each record's fields strictly in file order. Values that are read without being stored
    /// still have to be read, because skipping any of them would shift every field after it.
    /// </summary>
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        base.elements = new JobElement[element_count];
        JobElement[] array = base.elements;
        for (int i = 0; i < element_count; i++)
        {
            // The stream is moved to record i before its fields are read.
            dis.seekElementAt(i);
            JobElement jobElement = array[i] = new JobElement();
            // Both avatar displays start empty here, so SetJobAvatarDatBin has objects to write
            // into.
            jobElement.basicAvatarDisplayMan = new AvatarDisplay();
            jobElement.basicAvatarDisplayWoman = new AvatarDisplay();
            jobElement.id = dis.readByte();
            jobElement.name = dis.readUtf8Len1();
            // The name field is read twice and the second value is the one kept; shortname and
            // descript below follow the same pattern.
            jobElement.name = dis.readUtf8Len1();
            // These strings and floats are read only to move past them in the record.
            dis.readUtf8Len1();
            dis.readUtf8Len1();
            dis.readFloat();
            dis.readFloat();
            dis.readFloat();
            dis.readFloat();
            dis.readUtf8Len1();
            dis.readUtf8Len1();
            dis.readUtf8Len1();
            jobElement.shortname = dis.readUtf8Len1();
            jobElement.shortname = dis.readUtf8Len1();
            jobElement.weaponCategory = dis.readByte();
            jobElement.defAttackSkillNo = dis.readInt();
            jobElement.formerJobId = dis.readByte();
            // Each later format version adds fields at the end of the record. Example: with
            // version 2, the coefficients and descript are read, while jobRank and formerJobId2
            // keep their default 0.
            if (1 <= version)
            {
                dis.readInt();
                jobElement.hp_coefficient = dis.readFloat();
                jobElement.sp_coefficient = dis.readFloat();
            }
            if (2 <= version)
            {
                jobElement.descript = dis.readUtf8Len2();
                jobElement.descript = dis.readUtf8Len2();
            }
            if (3 <= version)
            {
                jobElement.jobRank = dis.readByte();
            }
            if (4 <= version)
            {
                jobElement.formerJobId2 = dis.readByte();
            }
            // Outside Japanese, localized name, description and short name replace the file values
            // when the keys exist. Example: for id 3 the keys are "Features3_1", "Features3_2" and
            // "Features3_3". A missing key keeps the file text.
            if ((StringTable.languageType != StringTable.LanguageType.JAPANESE))
            {
                string text;
                if (StringTable.XlsDataDictionary.TryGetValue("Features" + jobElement.id + "_1", out text))
                {
                    jobElement.name = text;
                }
                if (StringTable.XlsDataDictionary.TryGetValue("Features" + jobElement.id + "_2", out text))
                {
                    jobElement.descript = text;
                }
                if (StringTable.XlsDataDictionary.TryGetValue("Features" + jobElement.id + "_3", out text))
                {
                    jobElement.shortname = text;
                }
            }
        }
    }
    /// <summary>
    /// Merges default part ids into jobs that are already loaded. It must run after Create; if
    /// elements is still null, FindByJobID returns null and every row is skipped.
    /// </summary>
    public void SetJobAvatarDatBin(byte[] bytes)
    {
        ByteArrayInputStream bis = new ByteArrayInputStream(bytes, bytes.Length);
        FileDataInputStream dis = new FileDataInputStream(bis);
        // The header is read before the record count, and the count before any record.
        dis.readHeader();
        int element_count = dis.readInt();
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            int jobId = dis.readByte();
            int sex = dis.readByte();
            // The three part names are converted to ids before the job is looked up, so they are
            // consumed even for rows that end up skipped.
            long topsId = AvatarDisplayUtil.PartIdFromName(dis.readUtf8Len1());
            long bottomsId = AvatarDisplayUtil.PartIdFromName(dis.readUtf8Len1());
            long rightweaponId = AvatarDisplayUtil.PartIdFromName(dis.readUtf8Len1());
            // Rows whose job id matches no loaded job are ignored.
            JobElement jobElement = FindByJobID(jobId);
            if (jobElement == null)
            {
                continue;
            }
            // Sex 0 writes the male display; any other value writes the female display. Duplicate
            // rows for the same job and sex overwrite each other, and the last one wins.
            if (sex == 0)
            {
                jobElement.basicAvatarDisplayMan.tops_id = topsId;
                jobElement.basicAvatarDisplayMan.bottoms_id = bottomsId;
                jobElement.basicAvatarDisplayMan.rightweapon_id = rightweaponId;
            }
            else
            {
                jobElement.basicAvatarDisplayWoman.tops_id = topsId;
                jobElement.basicAvatarDisplayWoman.bottoms_id = bottomsId;
                jobElement.basicAvatarDisplayWoman.rightweapon_id = rightweaponId;
            }
        }
    }
    /// <summary>
    /// Returns the first job whose id matches, using a linear search; null when nothing is loaded
    /// or no id matches.
    /// </summary>
    public JobElement FindByJobID(int id)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return null;
        }
        int jobIndex = GetJobIndex(id);
        if (jobIndex >= 0)
        {
            return array[jobIndex];
        }
        return null;
    }
    /// <summary>
    /// Returns null for a negative index or an unloaded table. An index at or above the element
    /// count is not checked here and throws on the array access.
    /// </summary>
    public JobElement FindByIndex(int index)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return null;
        }
        if (index >= 0)
        {
            return array[index];
        }
        return null;
    }
    /// <summary>
    /// Lists the jobs whose formerJobId equals the given id, in array order. An unloaded table
    /// gives an empty array rather than null.
    /// </summary>
    public JobElement[] FindElementsByFormer(int former_job_id)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return new JobElement[0];
        }
        List<JobElement> list = new List<JobElement>();
        for (int i = 0; i < array.Length; i++)
        {
            JobElement jobElement = array[i];
            if (jobElement.formerJobId == former_job_id)
            {
                list.Add(jobElement);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Same filter as FindElementsByFormer but returns the ids only.
    /// </summary>
    public int[] FindIdsByFormer(int former_job_id)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return new int[0];
        }
        List<int> list = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            JobElement jobElement = array[i];
            if (jobElement.formerJobId == former_job_id)
            {
                list.Add(jobElement.id);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns -1 when no job matches. It reads the array without a null check, which is why
    /// FindByJobID checks for null before calling it.
    /// </summary>
    public int GetJobIndex(int id)
    {
        return Array.FindIndex<JobElement>(this.elements, (JobElement element) => element.id == id);
    }
    /// <summary>
    /// True when some job lists id as its formerJobId, that is, when the job has a successor. Id 1
    /// returns false without a search.
    /// </summary>
    public bool CheckJobTree(int id)
    {
        if (id == 1)
        {
            return false;
        }
        JobElement[] array = base.elements;
        if (array == null)
        {
            return false;
        }
        return Array.FindIndex<JobElement>(array, (JobElement element) => element.formerJobId == id) >= 0;
    }
    public string GetShortName(int id)
    {
        JobElement jobElement = FindByJobID(id);
        if (jobElement == null)
        {
            return string.Empty;
        }
        return jobElement.shortname;
    }
    public string GetFullName(int id)
    {
        JobElement jobElement = FindByJobID(id);
        if (jobElement == null)
        {
            return string.Empty;
        }
        return jobElement.name;
    }
    public int GetElementCount()
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return 0;
        }
        return array.Length;
    }
    /// <summary>
    /// Returns every job whose formerJobId chain reaches the same rank-1 job as the given id,
    /// skipping ranks 0 and 100. The id must exist and every chain must end at a rank-1 job;
    /// otherwise a lookup returns null and the walk fails.
    /// </summary>
    public JobElement[] GetSecondJobElements(int id)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return new JobElement[0];
        }
        List<JobElement> list = new List<JobElement>();
        JobElement jobElement = FindByJobID(id);
        // Climbs from the given job to its rank-1 root. A rank-1 job is its own root.
        while (jobElement.jobRank != 1)
        {
            jobElement = FindByJobID(jobElement.formerJobId);
        }
        for (int i = 0; i < array.Length; i++)
        {
            JobElement candidate = array[i];
            // Rank 0 and rank 100 jobs are never collected, and their chains are not walked.
            if (candidate.jobRank != 0 && candidate.jobRank != 100)
            {
                JobElement ancestor = candidate;
                while (ancestor.jobRank != 1)
                {
                    ancestor = FindByJobID(ancestor.formerJobId);
                }
                // The rank-1 root also matches itself and is collected. Example: for root A (rank
                // 1), B with former A and C with former B, asking with C's id returns A, B and C
                // in array order.
                if (ancestor.id == jobElement.id)
                {
                    list.Add(candidate);
                }
            }
        }
        return list.ToArray();
    }
    public JobElement GetNovice()
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return null;
        }
        // Treats the first record as the novice; an empty array throws here.
        return array[0];
    }
    public JobElement[] GetFirstJobElements(bool include_novice)
    {
        JobElement[] array = base.elements;
        if (array == null)
        {
            return new JobElement[0];
        }
        // Keeps jobs of rank 0 or 1. The novice id is dropped unless include_novice is true.
        return Array.FindAll<JobElement>(array, (JobElement element) => (include_novice || element.id != GameConstants.FEATURE_ID_NOVICE) && element.jobRank <= 1);
    }
}

/// <summary>
/// Plain job record. Create fills all fields except the avatar part ids, which SetJobAvatarDatBin
/// sets.
/// </summary>
public class JobElement
{
    public int id;
    public string name;
    public string shortname;
    public string descript;
    public byte weaponCategory;
    public int defAttackSkillNo;
    /// <summary>
    /// Links a job to its predecessor; the tree queries in JobData follow this link upward.
    /// </summary>
    public byte formerJobId;
    public byte formerJobId2;
    public AvatarDisplay basicAvatarDisplayMan;
    public AvatarDisplay basicAvatarDisplayWoman;
    public float hp_coefficient;
    public float sp_coefficient;
    /// <summary>
    /// Stays 0 for data older than version 3. GetSecondJobElements stops at rank 1 and skips ranks
    /// 0 and 100.
    /// </summary>
    public int jobRank;

    public JobElement()
    {
    }
}

/// <summary>
/// Groups default shortcut rows by their leading job-id byte, keeping file order within each job.
/// </summary>
public class JobDefaultShortcutData : MasterDataDictionary<byte, List<JobDefaultShortcutElement>>
{
    public JobDefaultShortcutData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        // The dictionary is built locally and assigned only after the loop, so elements never
        // holds a partly built map.
        var ELEMENTS = new CompactDictionary<byte, List<JobDefaultShortcutElement>>();
        List<JobDefaultShortcutElement> listK = null;

        for (var i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);

            byte key = dis.readByte();
            // The first row for a key creates its list; later rows with the same key are added to
            // that list.
            if (!ELEMENTS.TryGetValue(key, out listK))
            {
                listK = new List<JobDefaultShortcutElement>();
                ELEMENTS[key] = listK;
            }

            // Index, kind and id follow the key byte and are read in that order.
            byte index = dis.readByte();
            byte kind = dis.readByte();
            int id = dis.readInt();

            listK.Add(new JobDefaultShortcutElement(index, kind, id));
        }
        elements = ELEMENTS;
    }

    /// <summary>
    /// クラスIDで最初に見つけた要素の取得.
    /// エレメントが存在しない場合 null を返す.
    /// </summary>
    /// <param name="jobId">クラスID.</param>
    /// <returns>要素.</returns>
    public JobDefaultShortcutElement[] Find(byte jobId)
    {
        if (elements != null)
        {
            List<JobDefaultShortcutElement> iList;
            if (elements.TryGetValue(jobId, out iList))
            {
                // Returns a new array copy, so callers cannot change the stored list. It returns
                // null, not an empty array, when the job has no rows or nothing is loaded.
                return iList.ToArray();
            }
        }
        return null;
    }
}

/// <summary>
/// One default shortcut entry. Values are set only through the constructor and cannot be changed
/// afterwards.
/// </summary>
public class JobDefaultShortcutElement : IShortcutElement
{
    /// <summary>
    /// Being private, this parameterless constructor keeps outside code from creating an empty
    /// entry.
    /// </summary>
    private JobDefaultShortcutElement()
    {
    }

    public JobDefaultShortcutElement(byte index, byte kind, int id)
    {
        this.index = index;
        this.kind = kind;
        this.id = id;
    }

    public byte index { get; private set; }
    public byte kind { get; private set; }
    public int id { get; private set; }
}

/// <summary>
/// Maps each job-id byte to its default skill ids in file order; each row is a key byte followed by
/// one int.
/// </summary>
public class JobDefaultSkillData : MasterDataDictionary<byte, List<int>>
{
    public JobDefaultSkillData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var ELEMENTS = new CompactDictionary<byte, List<int>>();
        List<int> listK = null;

        for (var i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);

            var key = dis.readByte();
            if (!ELEMENTS.TryGetValue(key, out listK))
            {
                listK = new List<int>();
                ELEMENTS[key] = listK;
            }

            var skillId = dis.readInt();

            listK.Add(skillId);
        }
        elements = ELEMENTS;
    }

    /// <summary>
    /// クラスIDで最初に見つけた要素の取得.
    /// エレメントが存在しない場合 null を返す.
    /// </summary>
    /// <param name="jobId">クラスID.</param>
    /// <returns>要素.</returns>
    public int[] Find(byte jobId)
    {
        if (elements != null)
        {
            List<int> skills;
            if (elements.TryGetValue(jobId, out skills))
            {
                // Returns a copy of the stored list, or null when the job has no rows or nothing
                // is loaded.
                return skills.ToArray();
            }
        }
        return null;
    }
}

/// <summary>
/// Loads one example avatar per row, tagged with the job id read before the avatar fields.
/// </summary>
public class JobExampleAvatarData : MasterData<JobExampleAvatarElement>
{
    public JobExampleAvatarData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        elements = new JobExampleAvatarElement[element_count];
        for (var i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            var ad = new AvatarDisplay();

            // The job id comes first in each row and is kept outside the AvatarDisplay.
            var jobId = dis.readByte();

            // The sex byte and thirteen ints follow the job id in this exact order; only the *_org
            // fields are set here.
            ad.sex_no = dis.readByte();
            ad.face_id_org = dis.readInt();
            ad.body_color_id_org = dis.readInt();
            ad.hair_id_org = dis.readInt();
            ad.hair_color_id_org = dis.readInt();
            ad.head_id_org = dis.readInt();
            ad.tops_id_org = dis.readInt();
            ad.bottoms_id_org = dis.readInt();
            ad.rightweapon_id_org = dis.readInt();
            ad.leftweapon_id_org = dis.readInt();
            ad.acce1_id_org = dis.readInt();
            ad.acce2_id_org = dis.readInt();
            ad.acce3_id_org = dis.readInt();
            ad.acce4_id_org = dis.readInt();

            elements[i] = new JobExampleAvatarElement(jobId, ad);
        }
    }

    /// <summary>
    /// クラスIDで最初に見つけた要素の取得.
    /// エレメントが存在しない場合 null を返す.
    /// </summary>
    /// <param name="jobId">クラスID.</param>
    /// <returns>要素.</returns>
    public JobExampleAvatarElement Find(byte jobId)
    {
        // Returns the first row for the job in file order, so later rows with the same job id are
        // never returned.
        return Find((ele) => ele.jobId == jobId);
    }
}

public class JobExampleAvatarElement
{
    private JobExampleAvatarElement()
    {
    }

    public JobExampleAvatarElement(byte jobId, AvatarDisplay avatarDisplay)
    {
        this.jobId = jobId;
        this.avatarDisplay = avatarDisplay;
    }

    public byte jobId { get; private set; }
    public AvatarDisplay avatarDisplay { get; private set; }
}

/// <summary> GV順位報酬テーブル </summary>
public class LeagueGvRankingRewardData : MasterData<LeagueGvRankingRewardElement>
{
    public LeagueGvRankingRewardData()
    {
    }

    /// <summary>
    /// Each row reads one mode byte followed by three ints: minimum rank, maximum rank and GP
    /// reward.
    /// </summary>
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        LeagueGvRankingRewardElement[] array = new LeagueGvRankingRewardElement[element_count];
        elements = array;
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            LeagueGvRankingRewardElement element = array[i] = new LeagueGvRankingRewardElement();
            element.ranking_mode = dis.readByte();
            element.reward_min_rank = dis.readInt();
            element.reward_max_rank = dis.readInt();
            element.reward_gain_gp = dis.readInt();
        }
    }

    /// <summary> 一致する要素を取得する </summary>
    public LeagueGvRankingRewardElement[] findArray(byte mode)
    {
        // elements must already be loaded; a null array throws when its Length is read.
        var checkArray = elements;
        List<LeagueGvRankingRewardElement> list = new List<LeagueGvRankingRewardElement>();
        for (int i = 0, length = checkArray.Length; i < length; i++)
        {
            if (checkArray[i].ranking_mode == mode)
            {
                list.Add(checkArray[i]);
            }
        }

        // Keeps file order and returns an empty array when no row has the given mode.
        return list.ToArray();
    }
}
