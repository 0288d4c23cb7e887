/*
 * Attaches a price, stored as a long, to a shop object.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public long price;
}
