/// <summary>
/// Every data table, loaded once from Resources/Table/*.txt by CheckLoad. The tables stay null
/// until then.
/// </summary>
public class TableMgr : XcSingleton<TableMgr>
{
    public EtcTable etcTable = null;
    public StringTable stringTable = null;
    public MapTable mapTable = null;
    public RewardGroupTable rewardGroupTable = null;
    public RewardTable rewardTable = null;
    public EntityTable entityTable = null;
    public ShopTable shopTable = null;
    public MisstionTable misstionTable = null;

    /// <summary>
    /// The flag is set before any table is built, so a repeated CheckLoad returns at once and each
    /// table is created only once.
    /// </summary>
    bool m_isLoad = false;

    public void CheckLoad()
    {
        if (m_isLoad)
        {
            return;
        }
        m_isLoad = true;

        // Table names are file names under Resources/Table without .txt, so etc reads Table/etc.
        etcTable = new EtcTable();
        etcTable.Load(TableRow.Load("etc"));
        stringTable = new StringTable();
        stringTable.Load(TableRow.Load("string"));
        mapTable = new MapTable();
        // The map table is built from three files: map, select and selectdata.
        mapTable.Load(TableRow.Load("map"), TableRow.Load("select"), TableRow.Load("selectdata"));
        rewardGroupTable = new RewardGroupTable();
        rewardGroupTable.Load(TableRow.Load("rewardgroup"));
        rewardTable = new RewardTable();
        rewardTable.Load(TableRow.Load("reward"));
        entityTable = new EntityTable();
        // Entity rows come together with their entityreward rows, which EntityTable attaches to
        // entities by entity_index.
        entityTable.Load(TableRow.Load("entity"), TableRow.Load("entityreward"));
        shopTable = new ShopTable();
        shopTable.Load(TableRow.Load("shop"));
        misstionTable = new MisstionTable();
        misstionTable.Load(TableRow.Load("misstion"));
    }
}
