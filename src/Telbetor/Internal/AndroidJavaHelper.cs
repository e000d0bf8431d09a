/*
 * Wraps Android Java bridge calls so that any exception is logged instead of thrown. Methods that
 * return a value yield the type's default (null, false, 0) on failure. A failed construction
 * therefore makes later calls on the null object log a NullReferenceException and return default
 * as well.
 */
using System;
using UnityEngine;

namespace Telbetor.Internal
{
    internal static class AndroidJavaHelper
    {
        public static AndroidJavaObject GetStaticField(string className, string fieldName)
        {
            return CatchExceptions(() =>
            {
                // The class handle is disposed after the read; only the returned field object
                // outlives the call.
                using (var jc = new AndroidJavaClass(className))
                {
                    return jc.GetStatic<AndroidJavaObject>(fieldName);
                }
            });
        }

        public static AndroidJavaObject ConstructObject(string className, params object[] args)
        {
            return CatchExceptions(() =>
            {
                return new AndroidJavaObject(className, args);
            });
        }

        /// <summary>
        /// These are extension methods, so callers write obj.CallMethod(...) on an
        /// AndroidJavaObject.
        /// </summary>
        public static TReturn CallMethod<TReturn>(this AndroidJavaObject obj, string methodName, params object[] args)
        {
            return CatchExceptions(() =>
            {
                return obj.Call<TReturn>(methodName, args);
            });
        }

        public static void CallMethod(this AndroidJavaObject obj, string methodName, params object[] args)
        {
            CatchExceptions(() =>
            {
                obj.Call(methodName, args);
            });
        }

        static void CatchExceptions(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        static TReturn CatchExceptions<TReturn>(Func<TReturn> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return default(TReturn);
        }
    }
}
