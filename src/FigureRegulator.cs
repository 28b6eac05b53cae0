using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A quantity between min and max, moved by step with the add and reduce buttons or set to max;
/// a move past a bound calls the overflow action (true above max) and changes nothing.
/// </summary>
public class FigureRegulator : MonoBehaviour
{
    [SerializeField]
    Text m_QuantityText;

    int m_Quantity;
    int m_Min;
    int m_Max;
    int m_Step;
    Action<bool> m_OverflowAction;
    Action m_AddAction;
    Action m_ReduceAction;
    Action m_MaxAction;

    public int Quantity
    {
        get { return m_Quantity; }
        set
        {
            m_Quantity = value;
            m_QuantityText.text = value.ToString();
        }
    }

    public int MaxNum
    {
        get { return m_Max; }
        set { m_Max = value; }
    }

    public void Init(int value, int min, int max, int step, Action<bool> overflowAc, Action addAc = null, Action reduceAc = null, Action maxAc = null)
    {
        m_Min = min;
        m_Max = max;
        m_Step = step;
        m_OverflowAction = overflowAc;
        m_AddAction = addAc;
        m_ReduceAction = reduceAc;
        m_MaxAction = maxAc;
        Quantity = value;
    }

    public void OnClickAdd()
    {
        Move(m_Step, true, m_AddAction);
    }

    public void OnClickReduce()
    {
        Move(-m_Step, false, m_ReduceAction);
    }

    public void OnClickMax()
    {
        Quantity = m_Max;
        if (m_MaxAction != null)
        {
            m_MaxAction();
        }
    }

    void Move(int delta, bool isUp, Action action)
    {
        int value = m_Quantity + delta;
        if (value > m_Max || value < m_Min)
        {
            if (m_OverflowAction != null)
            {
                m_OverflowAction(isUp);
            }
            return;
        }
        Quantity = value;
        if (action != null)
        {
            action();
        }
    }
}
