/*
 * Serializable data for a purchasable pack: its keys, store product type, prices and an open/end
 * time window kept as strings.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class BasePackData
{
    public string key;
    public string keyOrigin;
    public ProductType productType;
    public float price;
    public float priceOrigin;
    [SerializeField] private string openTime;
    [SerializeField] private string endTime;

    /// <summary>
    /// An unset (null or empty) open time is replaced in the field by DateTime.MinValue as text and
    /// returned, so a pack without a start reads as always open; EndTime falls back to
    /// DateTime.MaxValue the same way.
    /// </summary>
    public string OpenTime { get { return string.IsNullOrEmpty(openTime) ? openTime = DateTime.MinValue.ToString() : openTime; } }
    public string EndTime { get { return string.IsNullOrEmpty(endTime) ? endTime = DateTime.MaxValue.ToString() : endTime; } }

    [System.Serializable]
    public class Item
    {
        public ItemGameType type;
        public int value;
    }
}
