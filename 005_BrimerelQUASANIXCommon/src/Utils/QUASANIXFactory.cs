using System;
using System.Text;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// The Factory class QUASANIXFactory
    /// </summary>
    /// <typeparam name="TKey">key type</typeparam>
    /// <typeparam name="TValue">value type</typeparam>
    public abstract class QUASANIXFactory<TKey, TValue> where TValue : class
    {
        /// <summary>
        /// Protected constructor
        /// </summary>
        protected QUASANIXFactory() {}

        /// <summary>
        /// The list of product creation
        /// </summary>
        protected Dictionary<TKey, Func<object[], TValue>> _productCreationList =
            new Dictionary<TKey, Func<object[], TValue>>();

        /// <summary>
        /// When there is a product is created, use this method to register the product.
        /// </summary>
        /// <param name="productType">product type for the key</param>
        /// <param name="creator">product create method</param>
        public void RegisterProduct(TKey productType, Func<object[], TValue> creator)
        {
            // Registering the same key again replaces the earlier creator.
            _productCreationList[productType] = creator;
        }

        /// <summary>
        /// Create the product by using the producttype key
        /// </summary>
        /// <param name="productType">product type</param>
        /// <param name="parameters">parameters of the product</param>
        /// <returns>result</returns>
        public TValue CreateProduct(TKey productType, object[] parameters)
        {
            if (_productCreationList.ContainsKey(productType))
            {
                Func<object[], TValue> creator = _productCreationList[productType];
                // The parameters array is passed through unchanged; the creator decides how many
                // items it needs and what types they must be.
                return creator.Invoke(parameters);
            }
            // otherwise error out
            else
            {
                // The error lists every registered key to help diagnose a wrong key.
                StringBuilder errorMessage = new StringBuilder("Unable to create product: " + productType.ToString()+"\n");
                errorMessage.AppendLine("Available products are: ");
                foreach (var item in _productCreationList)
                {
                    errorMessage.AppendLine("\t" + item.Key.ToString());
                }
                    
                throw new Exception(errorMessage.ToString());
            }
        }
    }
}
