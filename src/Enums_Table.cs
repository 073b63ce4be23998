/// <summary>
/// Enums of the table data. The data files name the members by their names.
/// </summary>
public enum eMAP_KIND
{
    normal = 0,
    event_stage,
    tutorial,
}

/// <summary>
/// all: the wave's targets may be found in any order. onebyone: only the current one.
/// </summary>
public enum eFIND_TYPE
{
    all = 0,
    onebyone,
}

/// <summary>
/// Stage reward: gold, seed, or user (amount is then an entity table index).
/// </summary>
public enum eREWARD_TYPE
{
    gold = 0,
    seed,
    user,
}

public enum eSHOP_TYPE
{
    MUSHROOM = 0,
    CHAR,
    HOME,
}

/// <summary>
/// The room model a shop item shows; NONE for items without a model.
/// </summary>
public enum eSHAPE_TYPE
{
    NONE = 0,
    MUSHROOM,
    CHAR,
}

/// <summary>
/// Currency an item is bought with; cash is an in-app product (ShopRecord.buyValue names it).
/// </summary>
public enum eBUY_TYPE
{
    gold = 0,
    seed,
    cash,
}

public enum eSTAT_TYPE
{
    none = 0,
    blackseed_spawn_ratedown,
    sun_max_down,
}

public enum eMISSTION_TYPE
{
    have_mushroom = 0,
    mushroom_total_lv,
    have_user,
    user_total_lv,
    have_seed,
    collect_user,
    show_ads,
    day_reward,
    review,
    facebook,
    twitter,
}

/// <summary>
/// What a fully grown creature in the room gives when tapped: seed, or a free find/trap/time skill.
/// </summary>
public enum eENTITY_REWARD_TYPE
{
    seed = 0,
    find,
    trap,
    time,
}
