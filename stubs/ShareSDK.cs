// Stand-in for the ShareSDK sharing service (namespace cn.sharesdk.unity3d), which no registry
// serves: a plain stand-in that answers from what it was given. A share or an authorization succeeds
// for a platform configured while the SDK is open and fails otherwise; each result goes to the
// handler that came with the call. The share menu waits for the user's pick (PickFromMenu).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo, TencentWeibo, SMS, QZone, WeChatSession, WeChatTimeline, WeChatFav, QQ, Facebook, Twitter,
        GooglePlus, Renren, Kaixin, Mail, Print, Copy, SohuWeibo, NetEaseWeibo, DouBan, Evernote, LinkedIn,
        Pinterest, Pocket, Instapaper, YouDaoNote, SohuKan, Flickr, Tumblr, Dropbox, Instagram, VKontakte
    }

    public enum ResponseState { Begin, Success, Fail, Cancel }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);
    public delegate void AuthResultEvent(ResponseState state, PlatformType type, Hashtable error);

    public class ShareSDK
    {
        static bool opened;
        static readonly HashSet<PlatformType> configured = new HashSet<PlatformType>();
        static PlatformType[] menuTypes;
        static Hashtable menuContent;
        static ShareResultEvent menuHandler;

        /// <summary>The content of the share menu on show, or null.</summary>
        public static Hashtable MenuContent { get { return menuHandler == null ? null : menuContent; } }

        public static void setCallbackObjectName(string name) { }

        public static void open(string appKey)
        {
            opened = true;
            configured.Clear();
        }

        public static void close() { opened = false; }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
        {
            if (opened) configured.Add(type);
        }

        static Hashtable Failure(PlatformType type)
        {
            if (opened && configured.Contains(type)) return null;
            return new Hashtable { { "error_msg", opened ? type + " is not configured" : "ShareSDK is not open" } };
        }

        public static void authorize(PlatformType type, AuthResultEvent resultHandler)
        {
            var error = Failure(type);
            resultHandler(error == null ? ResponseState.Success : ResponseState.Fail, type, error);
        }

        public static void oneKeyShareContent(PlatformType[] types, Hashtable content, ShareResultEvent resultHandler)
        {
            foreach (var type in types) Share(type, content, resultHandler);
        }

        static void Share(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            var error = Failure(type);
            Debug.Log("ShareSDK " + type + ": " + content["image"] + (error == null ? "" : " failed: " + error["error_msg"]));
            resultHandler(error == null ? ResponseState.Success : ResponseState.Fail, type, error == null ? content : null, error, true);
        }

        /// <summary>Shows the menu of the given platforms (null: all) for the content.</summary>
        public static void showShareMenu(PlatformType[] types, Hashtable content, ShareResultEvent resultHandler)
        {
            menuTypes = types;
            menuContent = content;
            menuHandler = resultHandler;
        }

        /// <summary>The user's part: picks a platform in the menu on show, which shares to it and closes.</summary>
        public static void PickFromMenu(PlatformType type)
        {
            var handler = menuHandler;
            if (handler == null || (menuTypes != null && !menuTypes.Contains(type))) return;
            menuHandler = null;
            Share(type, menuContent, handler);
        }
    }
}
