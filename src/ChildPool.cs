using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prototype kept under the prototype's parent. Between BeginAdding and EndAdding, each
/// Add shows the next copy, making more when all are in use; EndAdding hides the copies that were
/// not added. The prototype itself stays hidden.
/// </summary>
public class ChildPool<T> where T : Component
{
    private readonly GameObject _prototype;
    private readonly List<T> _items = new List<T>();
    private int _addedCount;

    public ChildPool(GameObject prototype, int size)
    {
        _prototype = prototype;
        // Hidden first, so the copies start hidden too.
        _prototype.SetActive(false);

        for (int i = 0; i < size; i++)
        {
            CreateItem();
        }
    }

    public void BeginAdding()
    {
        _addedCount = 0;
    }

    public T Add()
    {
        if (_addedCount >= _items.Count)
        {
            CreateItem();
        }

        var item = _items[_addedCount];
        _addedCount++;
        item.gameObject.SetActive(true);
        return item;
    }

    public void EndAdding()
    {
        for (int i = _addedCount; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }
    }

    private void CreateItem()
    {
        var prototypeTransform = _prototype.transform;
        var copy = Object.Instantiate(_prototype, prototypeTransform.position, prototypeTransform.rotation, prototypeTransform.parent);
        _items.Add(copy.GetComponent<T>());
    }
}
