/// <summary>
/// Shared enumerations used across the game. They cover avatars, game modes, languages, light
/// colors, spawnable and effect object types, platforms, rank order, skin sizes, AI states, toolbar
/// icons and object group names. Members without an explicit value are numbered from 0 in
/// declaration order, so inserting or reordering members changes the integer that any stored or
/// cast value maps to.
/// </summary>
public enum AVATARENUM
{
    Snake,
    Length,
    Magnet,
    Timer,
    Emiter,
    Egg,
    Lollipop,
    Boss,
}

public enum GameMode
{
    None,
    Adventure,
    TimeTrial,
    Challenge
}

public enum LANGUAGETYPE
{
    english,
    schinese,
    tchinese,
    japanese,
    spanish,
    danish,
    german,
    french,
    italian,
    dutch,
    portuguese,
    swedish,
    russian,
    hungarian,
    koreana,
    finnish,
}

/// <summary>
/// Max has value 4, one past Blue, so it equals the number of colors before it.
/// </summary>
public enum LIGHTCOLOR
{
    White,
    Red,
    Green,
    Blue,
    Max
}

public enum OBJECTTYPE
{
    NONE,
    SNAKEHEAD,
    SNAKEBODY,
    /// <summary>
    /// Small candies take values 3 to 14 and medium candies 15 to 26, so each CANDYn_M is its
    /// CANDYn_S plus 12; adding a member above them shifts both ranges.
    /// </summary>
    CANDY1_S,
    CANDY2_S,
    CANDY3_S,
    CANDY4_S,
    CANDY5_S,
    CANDY6_S,
    CANDY7_S,
    CANDY8_S,
    CANDY9_S,
    CANDY10_S,
    CANDY11_S,
    CANDY12_S,
    CANDY1_M,
    CANDY2_M,
    CANDY3_M,
    CANDY4_M,
    CANDY5_M,
    CANDY6_M,
    CANDY7_M,
    CANDY8_M,
    CANDY9_M,
    CANDY10_M,
    CANDY11_M,
    CANDY12_M,
    POWERUPSCHANGESKIN,
    POWERUPSGROWUP,
    POWERUPSSPEEDUP,
    POWERUPSMOUTHUP,
    POWERUPSCOIN,
    POWERUPSKEY,
    POWERUPSCHEST,
    POWERUPSDIAMOND,
    POWERUPSCOLORDIAMOND,
    POWERUPSADDTIME,
    POWERUPSSPREADCANDY,
    POWERUPSLARGECANDY,
    POWERUPSMEDIUMCANDY,
    POWERUPSFIREFLY,
    POWERUPSLITTLEFIREFLY,
    POWERUPSCHANGELIGHTRATE,
    POWERUPSNEWSNAKE,
    POWERUPSSPEEDDOWN,
    POWERUPSSTRONGMAGNET,
    BACKGROUNDCHECKER1,
    BACKGROUNDCHECKER2,
    BACKGROUNDCHECKER3,
    BACKGROUNDCHECKER4,

    MAPWHITEPOINT,
    MAPGREENPOINT,
    MAPREDPOINT,
    MAPREDCROSS,
    EFFECTMOUTHUP,
    EFFECTBOSSPARTICLE,
    EFFECTCOINPOP,
    EFFECTEMITINDICATOR,
    EFFECTFLYTIMER,
    EFFECTBLINKING,
    EFFECTFLYKEY,
    EFFECTKEYICON,
    EFFECTBARTOOLTIP,
    EFFECTMOUSEWHITE,
    EFFECTMOUSEGREY,
    EFFECTPARTICLE,
    EFFECTEATSMALLCANDY,
    EFFECTSMALLCANDYPOINT,
    EFFECTEATPOWERUPS,
    EFFECTSNAKEDEAD,
}

public enum PLATFORM
{
    PC,
    MAC,
    LINUX,
}

/// <summary>
/// Both values are set explicitly, so they keep their integers even if the members are reordered.
/// </summary>
public enum RankType
{
    asc = 0,
    desc = 1,
}

public enum SKINSIZE
{
    Null,
    Small,
    Middle,
    Large
}

public enum STATETYPE
{
    NullStateType,//0
    StateWander,
    StateToEat,
    StateAvoidance,
    StateCompeteEat,
    StateAttack,
    StateBeAttacked,
    StateEscape,
    StatePursuit,
    StatePursuitPowerUps,
    StateRevenge,
    StateKill,
    StateDead,
    StateAround,
    StateGuard,
    StateApproach,
    StateAssistAttack,
    StateKillBig,
}

public enum ToolBarIconType
{
    NONE,
    CLOCK,
    POINTS,
    LENGTH,
    COIN,
    KILLED,
    CHEST,
    RANK,
    DIAMOND,
    BOSS
}

public enum GROUPNAME
{
    Null,
    Pooled,
    Scened,
    Animating
}
