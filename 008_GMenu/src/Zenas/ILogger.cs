using System;
using NLog;

namespace ILoggerLib
{
    public interface ICLog
    {
        void LogError(Type tag, string message);

        void LogInfo(Type tag, string message);

        void LogDebug(Type tag, string message);

        void LogWarn(Type tag, string message);
    }

    /// <summary>Writes through NLog, under the logger named after the tag.</summary>
    public class ILoggerImpl : ICLog
    {
        public void LogError(Type tag, string message) => LogManager.GetLogger(tag?.FullName ?? "").Error(message);

        public void LogInfo(Type tag, string message) => LogManager.GetLogger(tag?.FullName ?? "").Info(message);

        public void LogDebug(Type tag, string message) => LogManager.GetLogger(tag?.FullName ?? "").Debug(message);

        public void LogWarn(Type tag, string message) => LogManager.GetLogger(tag?.FullName ?? "").Warn(message);
    }

    public static class CILogger
    {
        public static ICLog Logger { get; set; } = new ILoggerImpl();
    }
}

namespace ILoggerLib.CSTool
{
    internal static class NamespacePlaceholder { }
}
