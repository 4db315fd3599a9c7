// Stand-in for NGUI's UIToggle: a toggle that, when set on, turns off the others of its group.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> ms_toggles = new List<UIToggle>();

    /// <summary>0 for none; toggles with the same group turn each other off.</summary>
    public int group;
    private bool m_value;

    public bool value
    {
        get { return m_value; }
        set
        {
            if (!ms_toggles.Contains(this))
            {
                ms_toggles.Add(this);
            }
            m_value = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in ms_toggles)
                {
                    if (other != this && other.group == group)
                    {
                        other.m_value = false;
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        ms_toggles.Remove(this);
    }
}
