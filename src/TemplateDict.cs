/// <summary>
/// 数据表：从表格XML读入模板，按GetKey存放
/// </summary>
public class TemplateDict<TKey, TValue> : DictionaryEx<TKey, TValue> where TValue : ITemplate<TKey>
{
    public void Load(string xml)
    {
        MyList<TValue> list = (MyList<TValue>)PluginXmlUtil.Deserialize(typeof(MyList<TValue>), xml);
        // Each item's Init runs before its GetKey is read, so an item is stored only after it is
        // initialised.
        foreach (TValue t in list)
        {
            t.Init();
            Add(t.GetKey(), t);
        }
    }
}
