/*
 * Fills a dropdown with character entries and reports the chosen key to FactoryManager. Add
 * collects unique keys with "no : model" labels, and Init must run after all Add calls to load the
 * options and select the first key. The scrollbar value saved on each change is restored one frame
 * after the list is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Galrarel;

public class FactoryCharListUI : MonoBehaviour, IPointerClickHandler
{
    public Dropdown list;
    public RectTransform content;
    Dictionary<string, string> data;
    /// <summary>
    /// Keys in the order they were added; OnValueChanged maps option index n to data_no[n].
    /// </summary>
    List<string> data_no;

    public void Add(string no, string model)
    {
        if (data == null) data = new Dictionary<string, string>();
        if (data_no == null) data_no = new List<string>();
        if (data.ContainsKey(no)) return;

        string s = string.Format("{0} : {1}", no, model);
        data.Add(no, s);
        data_no.Add(no);
    }

    public void Init()
    {
        list.AddOptions(new List<string>(data.Values));
        FactoryManager.me.SelectCharacter(data_no[0]);
    }

    int Compare(string s1, string s2)
    {
        return s1.CompareTo(s2);
    }

    float posy = 1;

    public void OnValueChanged(int n)
    {
        posy = transform.FindName("Dropdown List").FindName("Scrollbar").GetComponent<Scrollbar>().value;
        FactoryManager.me.SelectCharacter(data_no[n]);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        StartCoroutine(_Click());
    }

    IEnumerator _Click()
    {
        // Waits one frame before looking up the Dropdown List child and setting its scrollbar.
        yield return null;
        transform.FindName("Dropdown List").FindName("Scrollbar").GetComponent<Scrollbar>().value = posy;
    }
}
