/*
 * Fetches a URI's text and hands it to the one OnLoadDataCompleted delegate. The text comes either
 * from the network or from a copy in the isolated store, named by the escaped URI.
 * GetDataFromCache answers synchronously when the copy exists; otherwise it downloads and writes
 * the copy. GetDataFromNet writes the copy only when isCache is true. OnLoadDataCompleted must be
 * set before either call.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;

namespace DouBanSearch
{
    /// <summary>
    /// Downloads the API's text, keeping a copy in the isolated store keyed by the whole URI.
    /// </summary>
    public class DataAccess
    {
        public delegate void LoadDataCompleted(string result);
        /// <summary>
        /// Gets the downloaded or cached text; a failed download calls nothing.
        /// </summary>
        public LoadDataCompleted OnLoadDataCompleted;

        //从网上获取数据，isCache为true时存入缓存
        public void GetDataFromNet(string uri, bool isCache)
        {
            // Each call gets its own WebClient, so overlapping requests keep separate handlers.
            WebClient webClient = new WebClient();
            webClient.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    // After an error the delegate is never called and nothing is stored, so anyone
                    // waiting for an answer gets none.
                    return;
                }
                if (isCache)
                {
                    using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
                    using (StreamWriter writer = new StreamWriter(storage.OpenFile(CacheFileName(uri), FileMode.Create)))
                    {
                        // The copy is written before the callback, so a GetDataFromCache made from
                        // within the callback already finds it.
                        writer.Write(e.Result);
                    }
                }
                OnLoadDataCompleted(e.Result);
            };
            webClient.DownloadStringAsync(new Uri(uri));
        }

        //读取缓存，没有缓存的话从网上获取并存入缓存
        public void GetDataFromCache(string uri)
        {
            string result = null;
            string fileName = CacheFileName(uri);
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(fileName))
                {
                    using (StreamReader reader = new StreamReader(storage.OpenFile(fileName, FileMode.Open)))
                    {
                        result = reader.ReadToEnd();
                    }
                }
            }
            if (result == null)
            {
                GetDataFromNet(uri, true);
            }
            else
            {
                OnLoadDataCompleted(result);
            }
        }

        //由完整的URI得到缓存文件名
        private static string CacheFileName(string uri)
        {
            // '/', ':', '?' and '&' become %XX, which flattens the whole URI into one file name.
            // Every query value is part of the key, so max-results=1 and max-results=2 are
            // different files.
            return Uri.EscapeDataString(uri);
        }
    }
}
