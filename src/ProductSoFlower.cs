/*
 * Factory product asset for flowers; all of its behavior comes from ProductSo parameterized with
 * this type.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "ProductSoFlower", menuName = "GameMain/Factory/Product/ProductFlower", order = 1)]
public class ProductSoFlower : ProductSo<ProductSoFlower>
{

}
