/*
 * Unity saves the three public lists with the prefab. Each list starts empty, so readers never get
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂在预制上的参数表，界面代码按顺序读取。
/// </summary>
public class ParamList : MonoBehaviour
{
    public List<string> m_stringParams1 = new List<string>();
    public List<float> m_floatParams1 = new List<float>();
    public List<int> m_intParams1 = new List<int>();
}
