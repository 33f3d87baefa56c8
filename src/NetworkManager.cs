/*
 * Three static async helpers query public web services over HTTP and share no state. GetTimeAsync
 * reads the current time from a web server's Date response header, falls back to a second time
 * service, and ends at DateTime.MinValue when both fail. GetIP returns the public address as the
 * raw response text, and GetLocationCode fetches an XML record for a given address and returns one
 * node's text.
 */
using UnityEngine;
using System.Threading.Tasks;
using System.IO;
using System.Net;
using System;
using System.Xml;
using System.Globalization;
	
public class NetworkManager
{

	 public static async Task<DateTime> GetTimeAsync()
	{
		HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://www.microsoft.com");
		request.Method="GET";
		request.Accept="text/html, application/xhtml+xml, */*";
		request.UserAgent="Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
		request.ContentType="application/x-www-form-urlencoded";
		// No caching, so the Date header comes from a fresh response rather than a stored one.
		request.CachePolicy=new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
		HttpWebResponse response;
		try
		{
			// FromAsync wraps the Begin/End pair in a Task, so the await frees the calling thread
			// while the request runs.
			response = (HttpWebResponse) await System.Threading.Tasks.Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse,null);
		}
		catch (WebException e)
		{
			// An error status or a failed connection is thrown: both take the fallback below.
			response = e.Response as HttpWebResponse;
		}
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			string todaysTimes = response.Headers["date"];
			response.Close();
			// AssumeUniversal reads the header as UTC and, without AdjustToUniversal, returns it
			// converted to local time.
			return DateTime.ParseExact(todaysTimes, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
		}
		else
		{
			// Other statuses and failed requests fall back to a second time service. After its
			// first two characters, that reply is read as milliseconds counted from the 1970 epoch
			// in local time. Any failure there returns DateTime.MinValue.
			response?.Close();
			try
			{
				WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
				// WWW has no awaitable form, so this polls isDone and yields once per pass so
				// other work keeps running.
				while (!www.isDone)
					await System.Threading.Tasks.Task.Yield();
				string singleTime = www.text.Substring(2);
				www.Dispose();
				DateTime converttedTime=System.TimeZone.CurrentTimeZone.ToLocalTime(    new System.DateTime(1970, 1, 1));
				// For a reply such as ab1500, the digits 1500 add 1.5 seconds to the local epoch.
				converttedTime = converttedTime.AddMilliseconds(Convert.ToDouble(singleTime));
			    return converttedTime;
			}
			catch(Exception ex)
			{
				return DateTime.MinValue;
			}
		}
	}

	public static async Task<string> GetIP(){
		HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create (
			                         "http://icanhazip.com/");
		request.Method = "GET";
		request.CachePolicy=new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
		HttpWebResponse response = (HttpWebResponse) await System.Threading.Tasks.Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse,null);
		if (response.StatusCode == HttpStatusCode.OK) {
			StreamReader reader = new StreamReader (response.GetResponseStream ());
			string Res = reader.ReadToEnd ();
			reader.Close ();
			return Res;
		} else {
			return string.Empty;
		}		
	}


	public static async Task<string> GetLocationCode(string ip){
		HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create ("http://ip-api.com/xml/"+ip);
		request.Method = "GET";
		request.CachePolicy=new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
		HttpWebResponse response = (HttpWebResponse) await System.Threading.Tasks.Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse,null);
		if (response.StatusCode == HttpStatusCode.OK) {
			StreamReader reader = new StreamReader (response.GetResponseStream ());
			string Res = reader.ReadToEnd ();
			reader.Close ();
			XmlDocument _document = new XmlDocument();
			// With no resolver, LoadXml fetches no external DTDs or entities named by the reply.
			_document.XmlResolver = null;
			_document.LoadXml(Res);
			// Takes the third child of the first query element; LoadXml drops whitespace between
			// tags, so that whitespace does not shift the index.
			return _document.GetElementsByTagName("query").Item(0).ChildNodes[2].InnerText;
		} else {
			return string.Empty;
		}		
	}

}
