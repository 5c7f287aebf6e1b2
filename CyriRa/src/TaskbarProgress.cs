using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

/// <summary>
/// The TaskbarProgress class contains the code to utilize the ITaskbarList3 interface to
/// update a tasbar button icon with progress information.
/// </summary>
public static partial class TaskbarProgress
{
    #region TaskbarStates enum

    /// <summary>
    /// Progress states of the taskbar button
    /// </summary>
    public enum TaskbarStates
    {
        NoProgress = 0,
        Indeterminate = 0x1,
        Normal = 0x2,
        Error = 0x4,
        Paused = 0x8
    }

    #endregion //TaskbarStates enum

    #region ComInterface

    // defines the interface so we can call into it
    [ComImport()]
    [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    private interface ITaskbarProgressApi
    {
        // ITaskbarList
        [PreserveSig]
        void Initialize();

        [PreserveSig]
        void RegisterTab(IntPtr hwnd);

        [PreserveSig]
        void UnregisterTab(IntPtr hwnd);

        [PreserveSig]
        void ActivateTab(IntPtr hwnd);

        [PreserveSig]
        void SetActiveTab(IntPtr hwnd);

        // ITaskbarList2
        [PreserveSig]
        void MarkFullscreen(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] Boolean fFullscreen);

        // ITaskbarList3
        [PreserveSig]
        void SetProgressValue(IntPtr hwnd, UInt64 ullCompleted, UInt64 ullTotal);

        [PreserveSig]
        void SetProgressState(IntPtr hwnd, TaskbarStates state);
    }

    #endregion //ComInterface

    #region private fields

    /// <summary>
    /// Private flag whether TaskbarList call is allowed
    /// </summary>
    private static bool? _isPlatformSupported;

    /// <summary>
    /// Object containing ITaskbarProgressApi interface as defined above
    /// </summary>
    private static readonly ITaskbarProgressApi TaskbarList = IsPlatformSupported ? (ITaskbarProgressApi)new TaskbarInstance() : null;

    #endregion //private fields

    #region public interface
    /// <summary>
    /// Property that returns whether Windows 7 taskbar list functionality is supported in the current environment,
    /// e.g. the application runs under Windows 7 or newer
    /// </summary>
    private static bool IsPlatformSupported
    {
        get
        {
            if (!_isPlatformSupported.HasValue)
            {
                return Environment.OSVersion.Version >= new Version(6, 1);
            }
            return _isPlatformSupported.GetValueOrDefault();
        }
        set
        {
            _isPlatformSupported = value;
        }
    }

    /// <summary>
    /// Allows for a new state to be set on the window in the taskbar
    /// </summary>
    /// <param name="windowHandle"></param>
    /// <param name="taskbarState"></param>
    public static void SetState(IntPtr windowHandle, TaskbarStates taskbarState)
    {
        try
        {
            if (IsPlatformSupported)
                TaskbarList.SetProgressState(windowHandle, taskbarState);
        }
        catch (Exception ex)
        {
            // Explicit disable of taskbar integration in case of an error
            IsPlatformSupported = false;

            // Log any errors, but do not fail in case TaskbarAPI is not available
            Utility.Logging.Log.Error(ex, "Error occurred while setting taskbar progress indicator state.");
        }
    }

    /// <summary>
    /// Allows for the percentage complete to be set
    /// </summary>
    /// <param name="windowHandle">Application window handle</param>
    /// <param name="progressValue">The value to use for progress</param>
    /// <param name="progressMax">The maximum value for the progressValue</param>
    public static void SetValue(IntPtr windowHandle, double progressValue, double progressMax)
    {
        try
        {
            if (IsPlatformSupported)
                TaskbarList.SetProgressValue(windowHandle, (UInt64)progressValue, (UInt64)progressMax);
        }
        catch (Exception ex)
        {
            // Explicit disable of taskbar integration in case of an error
            IsPlatformSupported = false;

            // Log any errors, but do not fail in case TaskbarAPI is not available
            Utility.Logging.Log.Error(ex, "Error occurred while setting taskbar progress indicator value.");
        }
    }
    #endregion //public interface
}
