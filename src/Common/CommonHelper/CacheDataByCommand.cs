using System;

namespace Common.CommonHelper
{
    /// <summary>
    /// Holds what load gives, and loads again when nothing is held or valid says it is stale.
    /// </summary>
    public class CacheDataByCommand<T> where T : class
    {
        private readonly Func<T> m_load;
        private readonly Func<bool> m_valid;
        private T m_data;

        public CacheDataByCommand(Func<T> load, Func<bool> valid)
        {
            m_load = load;
            m_valid = valid;
        }

        public T GetCacheData()
        {
            if (m_data == null || !m_valid())
            {
                m_data = m_load();
            }
            return m_data;
        }

        public void Release()
        {
            m_data = null;
        }
    }
}
