/*
 * Inspector entry for one store product: its ID and type, plus the events IAPManager invokes on
 * purchase success or failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

[System.Serializable]
public class ProductList2048
{
    public string name;
    public string ProductID;
    public ProductType Type ;
    public UnityEvent OnSuccess;
    public UnityEvent OnFail;
}
