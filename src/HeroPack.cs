/*
 * Holds a pack's inspector-set contents (hero unlock integers, items, gem and soul counts),
 * exposes them read-only, and lets callers show or hide the pack's scene object through Open.
 */
using UnityEngine;

[System.Serializable]
public class HeroPack
{
    [SerializeField]
    private GameObject _objectPack;
    
    [SerializeField]
    private int[] _heroUnlock;

    [SerializeField]
    private Item[] _itemGet;

    [SerializeField]
    private int _numberGem;

    [SerializeField]
    private int _numberSoul;

    public int NumberSoul
    {
        get { return _numberSoul; }
    }
    public int NumberGem
    {
        get { return _numberGem; }
    }
    public int[] HeroUnlock
    {
        // Returns the serialized array itself, so changing its elements changes this pack's data.
        get { return _heroUnlock; }
    }
    public Item[] ItemGet
    {
        get { return _itemGet; }
    }
    /// <summary>
    /// With no object assigned, this logs an error and changes nothing.
    /// </summary>
    public void Open(bool isOpen)
    {
        if (_objectPack)
        {
            _objectPack.gameObject.SetActive(isOpen);
        }
        else
        {
            Debug.LogError("Missing game object");
        }
    }

    [System.Serializable]
    public class Item
    {
        [SerializeField]
        private ItemGameType _type;
        [SerializeField]
        private int _numberGet;

        public ItemGameType Type => _type;
        public int NumberGet => _numberGet;
    }
}
