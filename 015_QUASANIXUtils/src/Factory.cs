/*
 * Builds products by key: RegisterProduct stores a creator delegate per key, and CreateProduct
 * looks it up and passes the parameters array straight to it, so a key must be registered first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QUASANIXUtils
{
    public abstract class Factory<TKey, TValue> 
        where TValue: class
    {
        protected Dictionary<TKey, Func<object[], TValue>> _productCreationList = new Dictionary<TKey, Func<object[], TValue>>();

        public void RegisterProduct(TKey productType, Func<object[], TValue> creator)
        {
            // Indexer assignment means registering a duplicate key replaces the earlier creator
            // instead of throwing.
            _productCreationList[productType] = creator;
        }

        public TValue CreateProduct(TKey productType, object[] parameters)
        {
            if (_productCreationList.ContainsKey(productType))
            {
                Func<object[], TValue> creator = _productCreationList[productType];
                return creator(parameters);
            }
            else
            {
                // An unknown key throws with a message listing every registered key on its own
                // tab-indented line.
                StringBuilder errorMsg = new StringBuilder("Unable to create product: " + productType.ToString() + "\n");
                errorMsg.AppendLine("Available products are: ");
                foreach (KeyValuePair<TKey, Func<object[], TValue>> currPair in _productCreationList)
                {
                    errorMsg.AppendLine("\t" + currPair.Key.ToString());
                }
                throw new Exception(errorMsg.ToString());
            }
        }


    }
}
