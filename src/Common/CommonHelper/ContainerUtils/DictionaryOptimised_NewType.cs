namespace Common.CommonHelper.ContainerUtils
{
    /// <summary>
    /// A DictionaryOptimised that makes a new value for a missing key.
    /// </summary>
    public class DictionaryOptimised_NewType<TKey, TValue> : DictionaryOptimised<TKey, TValue> where TValue : new()
    {
        public void LazyCheckValue(TKey key, out TValue value)
        {
            if (!TryGetValue(key, out value))
            {
                value = new TValue();
                Add(key, value);
            }
        }
    }
}
