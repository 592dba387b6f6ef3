/*
 * Lists, by ExcepteGameObjectType name, the measurements that leave its object out (e.g. the
 * guide mask when a card's screen rect is measured).
 */
using System.Collections.Generic;
using UnityEngine;

public class ExceptGameObjectData : MonoBehaviour
{
    public List<string> m_exceptTypeList = new List<string>();
}
