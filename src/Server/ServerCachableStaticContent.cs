/*
 * Base MonoBehaviour for JSON content fetched from the server and kept locally between runs. A
 * subclass supplies the URL and a ProcessContent step. DownloadContent hands the best local copy
 * and its last-modified time to a threaded download, and ContentDownloadCompleted stores the
 * processed object. For freshly downloaded data it also writes the raw text back to the cache. The
 * local copy comes from either a binary file cache or PlayerPrefs, as UsePlayerPrefsCache chooses,
 * with the text resource built into the game as a fallback.
 */
using System;
using System.Net;
using MelleVel.Build;
using MelleVel.State;
using MelleVel.Utils;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace MelleVel.Server
{
    public abstract class ServerCachableStaticContent<TObject>: MonoBehaviour
    {
	    /// <summary>
	    /// In-memory copies of the file cache, the PlayerPrefs cache and the built-in resource;
	    /// each stays null until its property first loads it.
	    /// </summary>
	    private StaticCacheProvider mFileCacheProvider;
	    private StaticCacheProvider mPrefCacheProvider;
	    protected StaticCacheProvider mBuildContentProvider;
	    
	    [NonSerialized]
	    [JsonIgnore]
	    [Inject]
	    protected DiContainer DiContainer;

	    protected abstract string ContentUrl { get; }
	    
	    protected abstract TObject ProcessContent(TObject Content);

	    /// <summary>
	    /// Defaults to the concrete type name, so each subclass gets its own cache key unless
	    /// CacheKey is overridden.
	    /// </summary>
	    protected string Tag
	    {
		    get
		    {
			    return GetType().Name;
		    }
	    }

	    protected virtual string CacheKey
	    {
		    get { return Tag; }
	    }

	    protected virtual string ResourceKey
	    {
		    get { return CacheKey; }
	    }
	    
	    /// <summary>
	    /// With the default keys, a subclass named Foo reads its text from resource Foo and its
	    /// date from resource FooModified.
	    /// </summary>
	    protected virtual string ResourceLastModifiedKey
	    {
		    get { return CacheKey + "Modified"; }
	    }

	    protected virtual bool UsePlayerPrefsCache
		{
			get
			{
				return false;
			}
		}

		protected StaticCacheProvider FileCacheProvider
	    {
		    get
		    {
			    if (mFileCacheProvider == null)
			    {
					mFileCacheProvider = CacheUtil.LoadFromCache<StaticCacheProvider>(CacheKey, CacheFormat.Binary);
			    }

			    return mFileCacheProvider;
		    }
		    set
		    {
				mFileCacheProvider = value;
				CacheUtil.SaveToCache(CacheKey, value, CacheFormat.Binary);
		    }
	    }
	    
	    
	    protected StaticCacheProvider PrefCacheProvider
	    {
		    get
		    {
			    if (mPrefCacheProvider == null)
			    {
				    // PlayerPrefs holds only the content text; its date is kept separately in
				    // PlayerStateMeta under the same key.
				    string Data = PlayerPrefs.GetString(CacheKey, null);
				    DateTime LastModified = PlayerStateMeta.GetCachedLastModified(CacheKey);

				    // Missing or empty data leaves the field null, so each access reads again
				    // until data exists.
				    if (!String.IsNullOrEmpty(Data))
				    {
					    mPrefCacheProvider = new StaticCacheProvider()
					    {
						    LastModified = LastModified,
						    Content = Data
					    };
				    }
			    }

			    return mPrefCacheProvider;
		    }
		    // Needs a non-null value, since its Content and LastModified are read directly.
		    set
		    {
			    mPrefCacheProvider = value;
			    PlayerPrefs.SetString(CacheKey, value.Content);
			    PlayerStateMeta.SetCacheLastModified(CacheKey, value.LastModified);
		    }
	    }
	    
	    /// <summary>
	    /// Drops both in-memory cache copies and the stored data for both cache kinds; the built-in
	    /// resource copy is kept.
	    /// </summary>
	    public void ClearCache()
	    {
		    mFileCacheProvider = null;
		    mPrefCacheProvider = null;
		    PlayerPrefs.DeleteKey(CacheKey);
		    PlayerStateMeta.RemoveCacheLastModified(CacheKey);
		    CacheUtil.ClearCacheAt(CacheKey);
	    }

	    protected StaticCacheProvider BuildContentProvider
	    {
		    get
		    {
			    if (mBuildContentProvider == null)
			    {
				    TextAsset Asset = Resources.Load<TextAsset>(ResourceKey);
				    // A missing resource returns null without caching, so later accesses try the
				    // load again.
				    if (Asset == null)
				    {
					    return null;
				    }
				    
				    // The build date is the default modification time. A parsable date in the
				    // Modified resource replaces it, and a failed parse keeps the build date.
				    DateTime LastModifiedTime = BuildConfigurationManager.BuildConfiguration.BuildDateTime;
				    TextAsset LastModifiedTimeAsset = Resources.Load<TextAsset>(ResourceLastModifiedKey);
				    if (LastModifiedTimeAsset != null)
				    {
					    try
					    {
						    LastModifiedTime = JsonConvert.DeserializeObject<DateTime>(LastModifiedTimeAsset.text);
					    }
					    catch
					    {
						    // Ignored 
					    }
				    }

				    mBuildContentProvider = new StaticCacheProvider()
				    {
					    Content = Asset.text,
					    LastModified = LastModifiedTime
				    };
			    }

			    return mBuildContentProvider;
		    }
	    }
	    
	    protected StaticCacheProvider CacheProvider
	    {
		    get
		    {
			    StaticCacheProvider Provider;
			    
			    if (UsePlayerPrefsCache)
			    {
				    Provider = PrefCacheProvider;
			    }
			    else
			    {
				    Provider = FileCacheProvider;
			    }
			    
			    // Falls back to the built-in resource only when the chosen cache holds nothing;
			    // the other cache kind is never consulted.
			    if (Provider == null)
			    {
				    return BuildContentProvider;
			    }

			    return Provider;
		    }
		    set
		    {
			    if (UsePlayerPrefsCache)
			    {
				    PrefCacheProvider = value;
			    }
			    else
			    {
				    FileCacheProvider = value;
			    }
		    }
	    }
	    
	    public virtual TObject ContentObject { get; set; }

	    protected void DownloadContent(bool ForceUseCache = false)
	    {
		    DeserializeThreadedParameters<TObject> Parameters = new DeserializeThreadedParameters<TObject>()
		    {
			    Url = ServerManager.CreateNonCacheURL(ContentUrl),
			    Tag = Tag,
			    CompleteCallBack = ContentDownloadCompleted,
			    ProgressCallBack = DownloadProgressCallBack,
			    FailCallBack = DownloadFailCallBack,
			    ForceUseCache = ForceUseCache
		    };

		    // The cached date is always passed when a copy exists. The cached text is offered only
		    // if no object is loaded yet and that text is non-empty.
		    StaticCacheProvider Cached = CacheProvider;
		    if (Cached != null)
		    {
			    Parameters.SavedModifiedTime = Cached.LastModified;
			    
			    if (ContentObject == null && !String.IsNullOrEmpty(Cached.Content))
			    {
			    	// The lambda captures this snapshot of the provider, so later cache changes do
			    	// not alter the text it returns.
			    	Parameters.CacheProviderCallBack = () =>
				    {
					    return Cached.Content;
				    };
			    }
		    }
		    
		    // Create receives the injected container, so DiContainer must be injected before
		    // DownloadContent is called.
		    Parameters.Create(DiContainer);
	    }

	    private void ContentDownloadCompleted(ServerWebObjectResponse<TObject> WebResponse, bool LoadedFromCache)
		{
			// A null object stops here, leaving ContentObject, the cache and the completion hook
			// untouched.
			if (WebResponse.ContentObject == null)
			{
				return;
			}

			ContentObject = ProcessContent(WebResponse.ContentObject);
			// Content that came from the cache is not written back, so the stored text and date
			// stay as they were.
			if (!LoadedFromCache)
			{
				CacheProvider = new StaticCacheProvider()
				{
					LastModified = WebResponse.LastModified,
					Content = WebResponse.Content,
				};
			}

			DownloadCompleteCallBack();
		}
	    
	    /// <summary>
	    /// Subclass hooks; the completion hook runs only after ContentObject has been set from a
	    /// non-null result.
	    /// </summary>
	    protected virtual void DownloadCompleteCallBack()
	    {
	    }

	    protected virtual void DownloadProgressCallBack(float Progress)
	    {
	    }

	    protected virtual void DownloadFailCallBack()
	    {
	    }
    }
}
