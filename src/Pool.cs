/*
 * Keeps reusable Element instances; a new one is added whenever every existing element is busy.
 */
using System.Collections.Generic;

using UnityEngine;

public class Pool
{
    private Element _elementPrefab;

    /// <summary>
    /// Creates count instances up front; with 0, the first GetElement call creates the first
    /// instance.
    /// </summary>
    public Pool(Element elementPrefab, int count)
    {
        Elements = new List<Element>(count);
        _elementPrefab = elementPrefab;

        for (int i = 0; i < count; i++)
        {
            InstantiateElement();
        }
    }

    public List<Element> Elements { get; private set; }

    private Element InstantiateElement()
    {
        Element newElement = Object.Instantiate(_elementPrefab);
        Elements.Add(newElement);
        return newElement;
    }

    /// <summary>
    /// Returns the first element in list order whose IsBusy is false. Nothing here sets IsBusy, so
    /// two calls before the element becomes busy return the same instance.
    /// </summary>
    public Element GetElement()
    {
        Element element = null;

        foreach (var item in Elements)
        {
            if (!item.IsBusy)
            {
                element = item;
                break;
            }
        }

        if (element == null)
        {
            element = InstantiateElement();
        }

        return element;
    }
}
