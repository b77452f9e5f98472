// Stand-in for the AnySDK plug-in's user system (namespace anysdk): the listener is answered by SendMessage with
// "code=…&msg=…". Only the OPPO channel reaches it. Not the real SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
    public class AnySDKParam { }

    public class AnySDKUser
    {
        static readonly AnySDKUser instance = new AnySDKUser();
        MonoBehaviour listener;
        string method;

        public static AnySDKUser getInstance() { return instance; }
        public void setListener(MonoBehaviour target, string functionName) { listener = target; method = functionName; }
        public bool isFunctionSupported(string functionName) { return functionName == "exit" || functionName == "logout"; }
        public void callFuncWithParam(string functionName, List<AnySDKParam> param)
        {
            Console.WriteLine("[AnySDKUser] " + functionName);
            if (listener != null) listener.SendMessage(method, "code=0&msg=" + functionName);
        }
    }

    public static class AnySDKUtil
    {
        public static Dictionary<string, string> stringToDictionary(string value)
        {
            var dict = new Dictionary<string, string>();
            foreach (var pair in value.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) dict[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            return dict;
        }
    }
}
