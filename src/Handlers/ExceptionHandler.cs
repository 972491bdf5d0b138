/*
 * Provides a static DebugException hook that takes an exception and an optional title;
 * SessionHelper's catch blocks call it.
 */
using CAN_Master.Common;
using Newtonsoft.Json;
using System;
using System.Net.Http;

namespace CAN_Master.Handlers
{
    public class ExceptionHandler
    {
        public static void DebugException(Exception e, string title = null)
        {
        }
    }
}
