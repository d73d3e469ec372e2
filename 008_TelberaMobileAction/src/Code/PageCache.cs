/*
 * Holds paging settings as typed JSON properties, plus the scroll and index state of a cached
 * page. The translation methods only toggle CacheOn and leave TranslationY unchanged.
 * ClearPageCache resets the index and flag but keeps TranslationY and IsListPage.
 */
using System;
namespace Telbera.MobileAction.Code
{
    public class PagePropeties
    {
        public JsonProperty<int> PageSize { get; set; } = new JsonProperty<int>();

        public JsonProperty<int> MaxIndex { get; set; } = new JsonProperty<int>();
    }

    public class JsonProperty<T>
    {
        public String PropertyValue { get; set; }

        /// <summary>
        /// For JsonProperty&lt;int&gt;, "System.Int32" becomes "Int32".
        /// </summary>
        public string PropertyType { get; set; } = typeof(T).ToString().Replace("System.", "");
    }

    public class PageCache
    {
        public int CurrentIndex { get; set; }

        public double TranslationY { get; set; }

        public bool CacheOn { get; set; }

        public bool IsListPage { get; set; }

        public void SetTranslationY()
        {
            CacheOn = true;
        }

        public void ClearTranslationY()
        {
            CacheOn = false;
        }

        public void ClearPageCache()
        {
            CurrentIndex = 0;
            CacheOn = false;
        }
    }
}
