/*
 * Shows a number of up to nine decimal digits on child objects PG_Number1 to PG_Number9, where
 * PG_Number1 holds the ones digit. Awake finds those children once and hides them. It keeps a null
 * slot for any missing child so each list index matches its digit position. SetNumber then sets
 * each slot's frame and hides positions above the leading digit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NumberInScene : MonoBehaviour
{
    private int m_number;
    private List<GameObject> m_gameObjectNumbers = new List<GameObject>();

    public int Number
    {
        get
        {
            return m_number;
        }
    }

    /// <summary>
    /// Relies on Awake having filled all nine slots; if called earlier, the index lookup throws.
    /// </summary>
    public void SetNumber(int number)
    {
        m_number = number;
        for (int i = 1; i <= 9; ++i)
        {
            if (!m_gameObjectNumbers[i - 1])
            {                
                continue;
            }

            // For 305 with i = 2: 305 % 100 = 5 and the divisor is 10, so n = 0, shown because 305
            // >= 10. The ones digit always shows, so 0 displays as 0.
            int numberByDigit = number % (int)(Math.Pow(10, i));
            int divisor = (int)Math.Pow(10, i - 1);
            int n = i - 1 == 0 ? numberByDigit : numberByDigit / divisor;
            if (i - 1 == 0 || number >= divisor)
            {
                NumberAvatarHelper helper = new NumberAvatarHelper();
                helper.SetDataByTpFrame(n, m_gameObjectNumbers[i - 1], TPFrameName.DealerNumberInScene);
                m_gameObjectNumbers[i - 1].SetActive(true);
            }
            else
            {
                m_gameObjectNumbers[i - 1].SetActive(false); 
            }
        }

        return;
    }

    private void Awake()
    {
        for (int i = 1; i <= 9; ++i)
        {
            GameObject pgNumber = GameUtil.FindGameObjectByName(gameObject, string.Format("PG_Number{0:D1}", i));
            if (pgNumber)
            {
                m_gameObjectNumbers.Add(pgNumber);
                pgNumber.SetActive(false);
            }
            else
            {
                m_gameObjectNumbers.Add(null);
            }
        }
    }

    private void OnDestroy()
    {
        for (int i = 1; i <= 9; ++i)
        {
            if (m_gameObjectNumbers[i - 1] != null)
            {
                m_gameObjectNumbers[i - 1] = null;
            }
        }
        m_gameObjectNumbers.Clear();
    }
}
