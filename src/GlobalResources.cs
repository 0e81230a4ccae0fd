/*
 * Holds every master-data table of the game in one shared instance and fills it from a single zip
 * archive. Load opens the archive and sets the string table's texts from two language text
 * entries. It then reads each table entry in a fixed order and hands the bytes to that table
 * through a create call, a list factory, or an assignment to a bytes member. ReadEntry and
 * ReadText read through the m_zip field, which is set only while Load runs. LoadEntry adds the
 * extension, skips absent entries and counts the rest in loadedCount. Order matters where one
 * table reads another, such as the drop table, avatar symbols, job avatars and tower transports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// The master data of the running game, one field per table. Load reads the master-data archive:
/// one entry per table, named after its field plus ".bytes". Absent entries are skipped.
/// </summary>
public class GlobalResources
{
    /// <summary>
    /// One shared instance, built when the class is first used; Load fills it in place. Every table
    /// field starts as an empty object or list, so a table absent from the archive is not null
    /// after a Load. Instead it holds that empty default or whatever an earlier Load put there,
    /// since Load resets no table field.
    /// </summary>
    public static GlobalResources GLOBAL_RESOURCES = new GlobalResources();

    /// <summary>
    /// Appended to each table name by LoadEntry, so "itemData" is looked up as "itemData.bytes".
    /// The language entries read by ReadText use their own ".txt" names instead.
    /// </summary>
    public const string ENTRY_EXTENSION = ".bytes";

    // Constants
    public ConstData constData = new ConstData();

    // Text and language
    public TipsData tipsData = new TipsData();
    public TutorialTextData tutorialTextData = new TutorialTextData();
    public TutorialMovieData tutorialMovieData = new TutorialMovieData();
    public HelpBookData helpBookData = new HelpBookData();
    public ContentInviteData contentInviteData = new ContentInviteData();
    public WordNGChatData wordNGChatData = new WordNGChatData();
    public WordOKData wordOKData = new WordOKData();
    public CampaignData campaignData = new CampaignData();

    // Characters, emotions and shortcuts
    public AvatarSymbolData avatarSymbolData = new AvatarSymbolData();
    public AvatarRecycle2Data avatarRecycle2Data = new AvatarRecycle2Data();
    /// <summary>
    /// The list fields start empty, and Load replaces them with the list the factory returns rather
    /// than adding to them.
    /// </summary>
    public List<CharactorPartsInfo> charaHairTypeList = new List<CharactorPartsInfo>();
    public List<CharactorPartsInfo> charaFaceTypeList = new List<CharactorPartsInfo>();
    public List<CharactorColorInfo> charaSkinColorList = new List<CharactorColorInfo>();
    public List<CharactorColorInfo> charaHairColorList = new List<CharactorColorInfo>();
    public HairSalonTypeListData hairSalonTypeListData = new HairSalonTypeListData();
    public HairSalonFaceListData hairSalonFaceListData = new HairSalonFaceListData();
    public HairSalonColorListData hairSalonColorListData = new HairSalonColorListData();
    public HairSalonSkinColorListData hairSalonSkinColorListData = new HairSalonSkinColorListData();
    public EmotionData emotionData = new EmotionData();
    public EmotionEffectData emotionEffectData = new EmotionEffectData();
    public SysmotionData sysMotionData = new SysmotionData();
    public PreviewSettingData previewSettingData = new PreviewSettingData();
    public DefaultShortcutData defaultShortcutData = new DefaultShortcutData();
    public FixedShortcutData fixedShortcutData = new FixedShortcutData();
    public FixedShortcutSettingsData fixedShortcutSettingsData = new FixedShortcutSettingsData();

    // Items and jobs
    public ItemData itemData = new ItemData();
    public SlotBuffData slotBuffData = new SlotBuffData();
    public WeaponCategoryData weaponCategoryData = new WeaponCategoryData();
    public ItemArousalsData itemArousalsData = new ItemArousalsData();
    public ItemAvatarSetsData itemAvatarSetsData = new ItemAvatarSetsData();
    public ItemBuildupData itemBuildupData = new ItemBuildupData();
    public ItemElementFixEquipData itemElementFixEquipData = new ItemElementFixEquipData();
    public ItemExchangeCategoryData itemExchangeCategoryData = new ItemExchangeCategoryData();
    public BuffExData buffExData = new BuffExData();
    public BuffIconData buffIconData = new BuffIconData();
    public ElementData elementData = new ElementData();
    public CollectBookItemData collectBookItemData = new CollectBookItemData();
    public ClientRecipesData clientRecipesData = new ClientRecipesData();
    public CustomNPCData customNPCData = new CustomNPCData();
    public JobData jobData = new JobData();
    public JobDefaultShortcutData jobDefaultShortcutData = new JobDefaultShortcutData();
    public JobDefaultSkillData jobDefaultSkillData = new JobDefaultSkillData();
    public JobExampleAvatarData jobExampleAvatarData = new JobExampleAvatarData();
    public LeagueGvRankingRewardData leagueGvRankingRewardData = new LeagueGvRankingRewardData();

    // Monsters and combat
    public MonsterData monsterData = new MonsterData();
    public MonsterDropData monsterDropData = new MonsterDropData();
    public MonsterRaceData monsterRaceData = new MonsterRaceData();
    public MonsterCollectsData monsterCollectsData = new MonsterCollectsData();
    public FieldMonsterData fieldMonsterData = new FieldMonsterData();
    public List<RandomFieldMonster> randomFieldMonster = new List<RandomFieldMonster>();
    public AttackCollisionGroupData attackCollisionGroupData = new AttackCollisionGroupData();

    // Quests and NPCs
    public QuestData questData = new QuestData();
    public QuestGroupData questGroupData = new QuestGroupData();
    public QuestTransportRequestEquipData questTransportRequestEquipData = new QuestTransportRequestEquipData();
    public GuideLineData guideLineData = new GuideLineData();
    public MissionData missionData = new MissionData();
    public ReachLevelMessageData reachLevelMessageData = new ReachLevelMessageData();
    public NPCData npcData = new NPCData();
    public NPCFilterData npcFilterData = new NPCFilterData();
    public NPCUrlData npcUrlData = new NPCUrlData();
    public NpcTextData npcTextData = new NpcTextData();

    // Fields and travel
    public FieldPortalData fieldPortalData = new FieldPortalData();
    public List<FieldSpecialInfo> fieldSpecials = new List<FieldSpecialInfo>();
    public FieldStatusData fieldStatusData = new FieldStatusData();
    public FixedCameraSettingsData fixedCameraSettingsData = new FixedCameraSettingsData();
    public FieldData fieldData = new FieldData();
    public MainTowerTransportData mainTowerTransportData = new MainTowerTransportData();
    public MyMapFields myMapFields = new MyMapFields();
    public RecoveryInvalidFieldData recoveryInvalidFieldData = new RecoveryInvalidFieldData();
    public EffectData effectData = new EffectData();

    // Guild
    public GuildGuardianData guildGuardianData = new GuildGuardianData();
    public GuildGuardianFacilityData guildGuardianFacilityData = new GuildGuardianFacilityData();
    public GuildGuardianFacilityExpData guildGuardianFacilityExpData = new GuildGuardianFacilityExpData();
    public GuildGuardianInfoListData guildGuardianInfoListData = new GuildGuardianInfoListData();
    public GuardianLevelsData guardianLevelsData = new GuardianLevelsData();
    public GuildRankUpData guildRankUpData = new GuildRankUpData();
    public GuildRoomFacilityData guildRoomFacilityData = new GuildRoomFacilityData();
    public GuildRoomFacilityLevelUpData guildRoomFacilityLevelUpData = new GuildRoomFacilityLevelUpData();
    public GuildRoomFarmEffectData guildRoomFarmEffectData = new GuildRoomFarmEffectData();
    public GuildRoomFarmLevelUpData guildRoomFarmLevelUpData = new GuildRoomFarmLevelUpData();
    public GuildRoomFarmPlacementData guildRoomFarmPlacementData = new GuildRoomFarmPlacementData();
    public GuildRoomRentalSectionData guildRoomRentalSectionData = new GuildRoomRentalSectionData();
    public GuildSkillData guildSkillData = new GuildSkillData();
    public GuildStyleData guildStyleData = new GuildStyleData();
    public GuildStyleLevelData guildStyleLevelData = new GuildStyleLevelData();

    // My room and pets
    public MyRoomFurniturePlacementData myRoomFurniturePlacementData = new MyRoomFurniturePlacementData();
    public MyRoomHousingStatusData myRoomHousingStatusData = new MyRoomHousingStatusData();
    public MyRoomLevelUpTableData myRoomLevelUpTableData = new MyRoomLevelUpTableData();
    public MyRoomModelRoomData myRoomModelRoomData = new MyRoomModelRoomData();
    public MyRoomRecipeCategoryData myRoomRecipeCategoryData = new MyRoomRecipeCategoryData();
    public MyRoomShopItemCategoryData myRoomShopItemCategoryData = new MyRoomShopItemCategoryData();
    public MyRoomRecipeData myRoomRecipeData = new MyRoomRecipeData();
    public MyRoomShopItemData myRoomShopItemData = new MyRoomShopItemData();
    public MyRoomSizeData myRoomSizeData = new MyRoomSizeData();
    public MyRoomTypeData myRoomTypeData = new MyRoomTypeData();
    public PetsData petsData = new PetsData();
    public PetFoodItemData petFoodItemData = new PetFoodItemData();
    public PetLevelsData petLevelsData = new PetLevelsData();
    public PetCollectsData petCollectsData = new PetCollectsData();

    // Events and PvP
    public DefenseData defenseData = new DefenseData();
    public DefenseMissionData defenseMissionData = new DefenseMissionData();
    public DefenseRankingRewardData defenseRankingRewardData = new DefenseRankingRewardData();
    public DefenseRewardData defenseRewardData = new DefenseRewardData();
    public ChallengeDungeonData challengeDungeonData = new ChallengeDungeonData();
    public ChallengeDungeonFloorData challengeDungeonFloorData = new ChallengeDungeonFloorData();
    public TechnicalBattleData technicalBattleData = new TechnicalBattleData();
    public TechnicalBattleRankingRewardData technicalBattleRankingRewardData = new TechnicalBattleRankingRewardData();
    public TechnicalBattleRewardData technicalBattleRewardData = new TechnicalBattleRewardData();
    public UserRaidData userRaidData = new UserRaidData();
    public OfficialPvData officialPvData = new OfficialPvData();
    public OfficialPvRulesData officialPvRulesData = new OfficialPvRulesData();
    public OfficialPvTournamentData officialPvTournamentData = new OfficialPvTournamentData();
    public LeaguePointRewardData leaguePointRewardData = new LeaguePointRewardData();
    public LeaguePvRankingRewardData leaguePvRankingRewardData = new LeaguePvRankingRewardData();
    public LeagueRankingRewardData leagueRankingRewardData = new LeagueRankingRewardData();
    public GameGachasData gameGachasData = new GameGachasData();
    public LoginBonussData loginBonussData = new LoginBonussData();

    // WvW
    public WvWFieldData wvwFieldData = new WvWFieldData();
    public WvWObjectData wvwObjectData = new WvWObjectData();
    public WvWForceObjectData wvwForceObjectData = new WvWForceObjectData();
    public WvWControlObjectMenuData wvwControlObjectMenuData = new WvWControlObjectMenuData();
    public WvWRankData wvwRankData = new WvWRankData();
    public WvWTimeTableData wvwTimeTableData = new WvWTimeTableData();
    public WvWTransportData wvwTransportData = new WvWTransportData();
    public WvWWeaponData wvwWeaponData = new WvWWeaponData();
    public WvWWeaponSkillTableData wvwWeaponSkillTableData = new WvWWeaponSkillTableData();

    /// <summary>
    /// Number of tables found in the archive by the last Load.
    /// </summary>
    public int loadedCount { get; private set; }

    /// <summary>
    /// The archive that is open during Load. ReadEntry and ReadText read through it, so they only
    /// work between its creation in Load's using statement and the reset to null after it. Outside
    /// that window m_zip is null.
    /// </summary>
    ZipFile m_zip;

    /// <summary>
    /// Reads every table present in the archive at path; a missing archive loads nothing.
    /// </summary>
    public void Load(string path)
    {
        // Reset first, so a Load that finds no archive reports zero tables rather than the count
        // of an earlier Load.
        loadedCount = 0;
        // The drop table finds a monster's row through the monster table.
        monsterDropData.monster_data = monsterData;
        // A missing archive is not an error. Load logs only the file name, not the full path, and
        // returns before any table is read.
        if (!File.Exists(path))
        {
            Debug.Log("master data not found: " + Path.GetFileName(path));
            // Given null for both texts, which is what ReadText returns for absent text entries.
            // The string table therefore receives the same values whether the whole archive or
            // only its text entries are absent.
            StringTable.SetTexts(null, null);
            return;
        }

        // The using statement disposes the archive when the block ends, including when a create
        // call throws.
        using (m_zip = new ZipFile(path))
        {
            // Text and language: translations and wording of the current language first, since
            // tables read them as they load.
            string locale = CommonUtilBase.GetLocaleCode(StringTable.languageType);
            // Reads two entries, one starting with xls_ and one with wording_, each followed by
            // the locale code and ".txt". Either may be absent and is then passed as null. These
            // reads bypass LoadEntry, so they add nothing to loadedCount.
            StringTable.SetTexts(ReadText("xls_" + locale + ".txt"), ReadText("wording_" + locale + ".txt"));
            // Tables loaded through create get the entry's whole byte array, with its full length
            // as the size.
            LoadEntry("tipsData", bytes => tipsData.create(bytes, bytes.Length));
            LoadEntry("tutorialTextData", bytes => tutorialTextData.create(bytes, bytes.Length));
            LoadEntry("tutorialMovieData", bytes => tutorialMovieData.create(bytes, bytes.Length));
            LoadEntry("helpBookData", bytes => helpBookData.create(bytes, bytes.Length));
            LoadEntry("contentInviteData", bytes => contentInviteData.create(bytes, bytes.Length));
            LoadEntry("wordNGChatData", bytes => wordNGChatData.create(bytes, bytes.Length));
            LoadEntry("wordOKData", bytes => wordOKData.create(bytes, bytes.Length));
            // campaignData takes its bytes by assignment instead of a create call. Every ".bytes =
            // bytes" line below does the same, handing the table the array that ReadEntry
            // returned.
            LoadEntry("campaignData", bytes => campaignData.bytes = bytes);

            // Constants
            LoadEntry("constData", bytes => constData.create(bytes, bytes.Length));

            // Characters, emotions and shortcuts
            // The part-id symbols are handed to AvatarDisplayUtil as soon as they load, since
            // tables that name avatar parts read them.
            LoadEntry("avatarSymbolData", bytes => { avatarSymbolData.create(bytes, bytes.Length); AvatarDisplayUtil.SetSymbolData(avatarSymbolData); });
            LoadEntry("avatarRecycle2Data", bytes => avatarRecycle2Data.bytes = bytes);
            // Each of these four lines replaces its list field with a new list from CreateList.
            // Code that kept a reference to the previous list object does not see the new rows.
            LoadEntry("charaHairTypeList", bytes => charaHairTypeList = CharactorPartsInfo.CreateList(bytes));
            LoadEntry("charaFaceTypeList", bytes => charaFaceTypeList = CharactorPartsInfo.CreateList(bytes));
            LoadEntry("charaSkinColorList", bytes => charaSkinColorList = CharactorColorInfo.CreateList(bytes));
            LoadEntry("charaHairColorList", bytes => charaHairColorList = CharactorColorInfo.CreateList(bytes));
            LoadEntry("hairSalonTypeListData", bytes => hairSalonTypeListData.bytes = bytes);
            LoadEntry("hairSalonFaceListData", bytes => hairSalonFaceListData.bytes = bytes);
            LoadEntry("hairSalonColorListData", bytes => hairSalonColorListData.bytes = bytes);
            LoadEntry("hairSalonSkinColorListData", bytes => hairSalonSkinColorListData.bytes = bytes);
            LoadEntry("emotionData", bytes => emotionData.create(bytes, bytes.Length));
            LoadEntry("emotionEffectData", bytes => emotionEffectData.create(bytes, bytes.Length));
            LoadEntry("sysMotionData", bytes => sysMotionData.bytes = bytes);
            LoadEntry("previewSettingData", bytes => previewSettingData.create(bytes, bytes.Length));
            LoadEntry("defaultShortcutData", bytes => defaultShortcutData.create(bytes, bytes.Length));
            LoadEntry("fixedShortcutData", bytes => fixedShortcutData.create(bytes, bytes.Length));
            LoadEntry("fixedShortcutSettingsData", bytes => fixedShortcutSettingsData.create(bytes, bytes.Length));

            // Items and jobs
            LoadEntry("itemData", bytes => itemData.bytes = bytes);
            LoadEntry("slotBuffData", bytes => slotBuffData.bytes = bytes);
            LoadEntry("weaponCategoryData", bytes => weaponCategoryData.bytes = bytes);
            LoadEntry("itemArousalsData", bytes => itemArousalsData.create(bytes, bytes.Length));
            LoadEntry("itemAvatarSetsData", bytes => itemAvatarSetsData.create(bytes, bytes.Length));
            LoadEntry("itemBuildupData", bytes => itemBuildupData.create(bytes, bytes.Length));
            LoadEntry("itemElementFixEquipData", bytes => itemElementFixEquipData.bytes = bytes);
            LoadEntry("itemExchangeCategoryData", bytes => itemExchangeCategoryData.bytes = bytes);
            LoadEntry("buffExData", bytes => buffExData.create(bytes, bytes.Length));
            LoadEntry("buffIconData", bytes => buffIconData.create(bytes, bytes.Length));
            // elementData, monsterData, fieldMonsterData and attackCollisionGroupData use a
            // capitalised Create that takes only the bytes, with no length argument.
            // customNPCData's Create also takes the length.
            LoadEntry("elementData", bytes => elementData.Create(bytes));
            LoadEntry("collectBookItemData", bytes => collectBookItemData.bytes = bytes);
            LoadEntry("clientRecipesData", bytes => clientRecipesData.bytes = bytes);
            LoadEntry("customNPCData", bytes => customNPCData.Create(bytes, bytes.Length));
            // jobData must receive its bytes before the jobAvatarData entry is applied to it.
            // jobAvatarData has no field of its own, yet a found entry still counts toward
            // loadedCount like any table.
            LoadEntry("jobData", bytes => jobData.bytes = bytes);
            // The default avatar parts of each job, read into the job table just loaded.
            LoadEntry("jobAvatarData", bytes => jobData.SetJobAvatarDatBin(bytes));
            LoadEntry("jobDefaultShortcutData", bytes => jobDefaultShortcutData.bytes = bytes);
            LoadEntry("jobDefaultSkillData", bytes => jobDefaultSkillData.bytes = bytes);
            LoadEntry("jobExampleAvatarData", bytes => jobExampleAvatarData.bytes = bytes);
            LoadEntry("leagueGvRankingRewardData", bytes => leagueGvRankingRewardData.bytes = bytes);

            // Monsters and combat
            LoadEntry("monsterData", bytes => monsterData.Create(bytes));
            // monster_data was pointed at monsterData at the start of Load, before
            // monsterData.Create ran. Create fills that same object and the field is never
            // reassigned, so the drop table's link sees the rows loaded just above.
            LoadEntry("monsterDropData", bytes => monsterDropData.bytes = bytes);
            LoadEntry("monsterRaceData", bytes => monsterRaceData.create(bytes, bytes.Length));
            LoadEntry("monsterCollectsData", bytes => monsterCollectsData.create(bytes, bytes.Length));
            LoadEntry("fieldMonsterData", bytes => fieldMonsterData.Create(bytes));
            // RandomFieldMonster.CreateList reads through an InputStream, so the bytes are wrapped
            // in a ByteArrayInputStream covering the whole entry. Reading past its end throws
            // EndOfStreamException.
            LoadEntry("randomFieldMonster", bytes => randomFieldMonster = RandomFieldMonster.CreateList(new ByteArrayInputStream(bytes, bytes.Length)));
            LoadEntry("attackCollisionGroupData", bytes => attackCollisionGroupData.Create(bytes));

            // Quests and NPCs
            LoadEntry("questData", bytes => questData.bytes = bytes);
            LoadEntry("questGroupData", bytes => questGroupData.bytes = bytes);
            LoadEntry("questTransportRequestEquipData", bytes => questTransportRequestEquipData.bytes = bytes);
            LoadEntry("guideLineData", bytes => guideLineData.bytes = bytes);
            LoadEntry("missionData", bytes => missionData.create(bytes, bytes.Length));
            LoadEntry("reachLevelMessageData", bytes => reachLevelMessageData.bytes = bytes);
            LoadEntry("npcData", bytes => npcData.create(bytes, bytes.Length));
            LoadEntry("npcFilterData", bytes => npcFilterData.bytes = bytes);
            LoadEntry("npcUrlData", bytes => npcUrlData.create(bytes, bytes.Length));
            LoadEntry("npcTextData", bytes => npcTextData.create(bytes, bytes.Length));

            // Fields and travel
            LoadEntry("fieldPortalData", bytes => fieldPortalData.create(bytes, bytes.Length));
            // The list comes from FieldSpecials.Create rather than a factory on FieldSpecialInfo,
            // and it replaces the field like the character lists above.
            LoadEntry("fieldSpecials", bytes => fieldSpecials = FieldSpecials.Create(bytes));
            LoadEntry("fieldStatusData", bytes => fieldStatusData.create(bytes, bytes.Length));
            LoadEntry("fixedCameraSettingsData", bytes => fixedCameraSettingsData.create(bytes, bytes.Length));
            LoadEntry("fieldData", bytes => fieldData.create(bytes, bytes.Length));
            // After fieldData: each transport row takes its map name from the field table.
            LoadEntry("mainTowerTransportData", bytes => mainTowerTransportData.create(bytes, bytes.Length, fieldData));
            LoadEntry("myMapFields", bytes => myMapFields.create(bytes, bytes.Length));
            LoadEntry("recoveryInvalidFieldData", bytes => recoveryInvalidFieldData.bytes = bytes);
            LoadEntry("effectData", bytes => effectData.create(bytes, bytes.Length));

            // Guild
            LoadEntry("guildGuardianData", bytes => guildGuardianData.bytes = bytes);
            LoadEntry("guildGuardianFacilityData", bytes => guildGuardianFacilityData.bytes = bytes);
            LoadEntry("guildGuardianFacilityExpData", bytes => guildGuardianFacilityExpData.bytes = bytes);
            LoadEntry("guildGuardianInfoListData", bytes => guildGuardianInfoListData.bytes = bytes);
            LoadEntry("guardianLevelsData", bytes => guardianLevelsData.bytes = bytes);
            LoadEntry("guildRankUpData", bytes => guildRankUpData.bytes = bytes);
            LoadEntry("guildRoomFacilityData", bytes => guildRoomFacilityData.create(bytes, bytes.Length));
            LoadEntry("guildRoomFacilityLevelUpData", bytes => guildRoomFacilityLevelUpData.create(bytes, bytes.Length));
            LoadEntry("guildRoomFarmEffectData", bytes => guildRoomFarmEffectData.create(bytes, bytes.Length));
            LoadEntry("guildRoomFarmLevelUpData", bytes => guildRoomFarmLevelUpData.create(bytes, bytes.Length));
            LoadEntry("guildRoomFarmPlacementData", bytes => guildRoomFarmPlacementData.create(bytes, bytes.Length));
            LoadEntry("guildRoomRentalSectionData", bytes => guildRoomRentalSectionData.create(bytes, bytes.Length));
            LoadEntry("guildSkillData", bytes => guildSkillData.bytes = bytes);
            LoadEntry("guildStyleData", bytes => guildStyleData.bytes = bytes);
            LoadEntry("guildStyleLevelData", bytes => guildStyleLevelData.bytes = bytes);

            // My room and pets
            LoadEntry("myRoomFurniturePlacementData", bytes => myRoomFurniturePlacementData.bytes = bytes);
            LoadEntry("myRoomHousingStatusData", bytes => myRoomHousingStatusData.bytes = bytes);
            LoadEntry("myRoomLevelUpTableData", bytes => myRoomLevelUpTableData.bytes = bytes);
            LoadEntry("myRoomModelRoomData", bytes => myRoomModelRoomData.bytes = bytes);
            LoadEntry("myRoomRecipeCategoryData", bytes => myRoomRecipeCategoryData.bytes = bytes);
            LoadEntry("myRoomShopItemCategoryData", bytes => myRoomShopItemCategoryData.bytes = bytes);
            LoadEntry("myRoomRecipeData", bytes => myRoomRecipeData.bytes = bytes);
            LoadEntry("myRoomShopItemData", bytes => myRoomShopItemData.bytes = bytes);
            LoadEntry("myRoomSizeData", bytes => myRoomSizeData.bytes = bytes);
            LoadEntry("myRoomTypeData", bytes => myRoomTypeData.bytes = bytes);
            LoadEntry("petsData", bytes => petsData.create(bytes, bytes.Length));
            LoadEntry("petFoodItemData", bytes => petFoodItemData.create(bytes, bytes.Length));
            LoadEntry("petLevelsData", bytes => petLevelsData.create(bytes, bytes.Length));
            LoadEntry("petCollectsData", bytes => petCollectsData.create(bytes, bytes.Length));

            // Events and PvP
            LoadEntry("defenseData", bytes => defenseData.bytes = bytes);
            LoadEntry("defenseMissionData", bytes => defenseMissionData.bytes = bytes);
            LoadEntry("defenseRankingRewardData", bytes => defenseRankingRewardData.bytes = bytes);
            LoadEntry("defenseRewardData", bytes => defenseRewardData.bytes = bytes);
            LoadEntry("challengeDungeonData", bytes => challengeDungeonData.bytes = bytes);
            LoadEntry("challengeDungeonFloorData", bytes => challengeDungeonFloorData.bytes = bytes);
            LoadEntry("technicalBattleData", bytes => technicalBattleData.create(bytes, bytes.Length));
            LoadEntry("technicalBattleRankingRewardData", bytes => technicalBattleRankingRewardData.create(bytes, bytes.Length));
            LoadEntry("technicalBattleRewardData", bytes => technicalBattleRewardData.create(bytes, bytes.Length));
            LoadEntry("userRaidData", bytes => userRaidData.create(bytes, bytes.Length));
            LoadEntry("officialPvData", bytes => officialPvData.create(bytes, bytes.Length));
            LoadEntry("officialPvRulesData", bytes => officialPvRulesData.bytes = bytes);
            LoadEntry("officialPvTournamentData", bytes => officialPvTournamentData.bytes = bytes);
            LoadEntry("leaguePointRewardData", bytes => leaguePointRewardData.bytes = bytes);
            LoadEntry("leaguePvRankingRewardData", bytes => leaguePvRankingRewardData.bytes = bytes);
            LoadEntry("leagueRankingRewardData", bytes => leagueRankingRewardData.bytes = bytes);
            LoadEntry("gameGachasData", bytes => gameGachasData.create(bytes, bytes.Length));
            LoadEntry("loginBonussData", bytes => loginBonussData.create(bytes, bytes.Length));

            // WvW
            LoadEntry("wvwFieldData", bytes => wvwFieldData.create(bytes, bytes.Length));
            LoadEntry("wvwObjectData", bytes => wvwObjectData.create(bytes, bytes.Length));
            LoadEntry("wvwForceObjectData", bytes => wvwForceObjectData.bytes = bytes);
            LoadEntry("wvwControlObjectMenuData", bytes => wvwControlObjectMenuData.create(bytes, bytes.Length));
            LoadEntry("wvwRankData", bytes => wvwRankData.create(bytes, bytes.Length));
            LoadEntry("wvwTimeTableData", bytes => wvwTimeTableData.create(bytes, bytes.Length));
            LoadEntry("wvwTransportData", bytes => wvwTransportData.create(bytes, bytes.Length));
            LoadEntry("wvwWeaponData", bytes => wvwWeaponData.bytes = bytes);
            LoadEntry("wvwWeaponSkillTableData", bytes => wvwWeaponSkillTableData.bytes = bytes);
        }
        // Drops the disposed archive, so ReadEntry is usable only while Load runs.
        m_zip = null;
        // The logged count covers table entries only. The two language text entries go through
        // ReadText and are not counted, while jobAvatarData is counted even though it fills
        // jobData.
        Debug.Log("master data loaded: " + loadedCount + " tables");
    }

    /// <summary>
    /// The bytes of an archive entry, or null when the archive has no such entry.
    /// </summary>
    byte[] ReadEntry(string entryName)
    {
        // GetEntry looks the name up exactly as given, for example "npcData.bytes". An absent name
        // gives null, which LoadEntry treats as a skip and ReadText passes on.
        ZipEntry entry = m_zip.GetEntry(entryName);
        if (entry == null)
        {
            return null;
        }
        // SharpZipLib decompresses the entry's stream, which is copied into a MemoryStream, and
        // both streams are disposed on leaving the block. ToArray returns a new array of exactly
        // the bytes written, so a 1,024-byte entry yields a 1,024-byte array.
        using (Stream stream = m_zip.GetInputStream(entry))
        using (MemoryStream memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    /// <summary>
    /// A text entry as UTF-8, or null when the archive has no such entry.
    /// </summary>
    string ReadText(string entryName)
    {
        byte[] bytes = ReadEntry(entryName);
        // An absent entry stays null instead of becoming an empty string.
        return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Runs create with an entry's bytes when the archive has that entry, then counts and logs it.
    /// It is usable only during Load, because ReadEntry reads through m_zip.
    /// </summary>
    void LoadEntry(string tableName, Action<byte[]> create)
    {
        // Only the extension is appended, so the table name must match the entry name exactly,
        // including case.
        byte[] bytes = ReadEntry(tableName + ENTRY_EXTENSION);
        if (bytes == null)
        {
            return;
        }
        // create runs before the count goes up. If create throws, that table is not counted and
        // the exception leaves Load.
        create(bytes);
        loadedCount++;
        // The logged size is the entry's length after decompression, not its size inside the
        // archive.
        Debug.Log("loaded " + tableName + " (" + bytes.Length + " bytes)");
    }
}
