using UnityEngine;

/// <summary>
/// Hands out each item once per round in random order, then reshuffles for the next round.
/// </summary>
public class ShuffleBag<T>
{
    private readonly T[] items;
    private int next;

    public ShuffleBag(T[] items)
    {
        this.items = (T[])items.Clone();
        next = items.Length;
    }

    public T Next()
    {
        if (next >= items.Length)
        {
            for (int i = items.Length - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T item = items[i];
                items[i] = items[j];
                items[j] = item;
            }
            next = 0;
        }
        return items[next++];
    }
}
