/*
 * Sound library asset. It holds a list and a name-keyed dictionary of named audio clips, and
 * nothing here fills one from the other.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_音效库")]
public class SOData_Audio : ScriptableObject
{
    public List<SO_Item_Audio> _List_Audio;
    public MyDictionary<string, SO_Item_Audio> _Dict_Audio;

}

[System.Serializable]
public class SO_Item_Audio
{
    public string _音效名;
    public AudioClip _音效;
}
