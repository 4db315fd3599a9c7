using System;
using System.Collections.Generic;
using Network;

namespace GwScene
{
    /// <summary>
    /// Data that lasts the whole session, such as the role's base attributes.
    /// </summary>
    public class LPersistentData
    {
        public class BaseProps
        {
            private readonly Dictionary<RolebaseAttribute, object> m_props = new Dictionary<RolebaseAttribute, object>();

            public T GetBaseProp<T>(RolebaseAttribute attribute)
            {
                object value;
                return m_props.TryGetValue(attribute, out value) ? (T)Convert.ChangeType(value, typeof(T)) : default(T);
            }

            /// <summary>
            /// Stores an attribute as the game server hands the role data in.
            /// </summary>
            public void SetBaseProp(RolebaseAttribute attribute, object value)
            {
                m_props[attribute] = value;
            }
        }

        public static readonly BaseProps props = new BaseProps();
    }
}
