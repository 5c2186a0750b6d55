using UnityEngine;

/// <summary>
/// Hands out every item once in a random order, then reshuffles for the next round.
/// </summary>
public class ShuffleBag<T>
{
    private readonly T[] _items;
    private int _nextIndex;

    public ShuffleBag(T[] items)
    {
        // A copy, so shuffling leaves the caller's array in its order.
        _items = (T[])items.Clone();
        _nextIndex = _items.Length;
    }

    public T GetNext()
    {
        if (_nextIndex >= _items.Length)
        {
            Shuffle();
            _nextIndex = 0;
        }
        return _items[_nextIndex++];
    }

    private void Shuffle()
    {
        for (int i = _items.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T swap = _items[i];
            _items[i] = _items[j];
            _items[j] = swap;
        }
    }
}
