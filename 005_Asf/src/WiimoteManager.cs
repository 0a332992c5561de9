/*
 * Keeps the static list of connected controllers and the shared I/O paths for them. Output reports
 * go through QueueWrite into a queue drained by one background thread that sends one report per
 * WriteDelayMs, while input is read without blocking by WriteReport. CheckJoystickExit polls each
 * controller's buttons to raise exit requests, and the dispose methods call CloseWiimote on every
 * controller and reset the list. The write thread and queue are created by the first QueueWrite
 * and torn down by DisposeWiimotes, after which the next QueueWrite starts them again.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

sealed partial class WiimoteManager
{

    /// <summary>
    /// Created together with the write thread and locked by both producer and consumer; it is
    /// nulled only after that thread has ended.
    /// </summary>
    private static Queue<WriteRequest> writeQueue; // queue for traditional writes to output report
    public static List<WiimoteDevice> Wiimotes = new List<WiimoteDevice>();
    public static bool SkipDuplicateReports = false;
    /// <summary>
    /// Pause after each pass of the write thread; at 20 ms, at most 50 reports per second are sent.
    /// </summary>
    public static int WriteDelayMs = 20; // timing between writes
    /// <summary>
    /// Set when CheckJoystickExit sees certain buttons pressed and cleared by ConsumeExitRequest.
    /// </summary>
    public static bool ExitFlag;
    public static int LastCheckTicks;
    public static bool WritesPaused = false; // used to pause output during events
    /// <summary>
    /// Counts CheckJoystickExit calls and wraps back to 0 after 500.
    /// </summary>
    public static int CheckCounter = 0; // check counter
    private static Thread writeThread = null; // write thread object
    /// <summary>
    /// Set to stop the write thread and reset to false once it has ended, so a later thread does
    /// not stop at once.
    /// </summary>
    private static bool stopWriteThread = false; // tells the write thread to stop
    public static List<WiimoteDevice> GetWiimotes()
    {
        return Wiimotes;
    }

    public static bool HasKnownWiimote()
    {
        // Verifies if there are wiimotes connected by the user.
        bool hasWiimote = HasWiimoteOfType(wiimote.WiimoteType.WIIMOTE);
        bool result;
        bool hasWiimotePlus = HasWiimoteOfType(wiimote.WiimoteType.WIIMOTEPLUS);
        // True when HasWiimoteOfType finds either a plain or a plus controller.
        if (hasWiimote | hasWiimotePlus)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        // Returns
        return result;
    }

    /// <summary>
    /// Discards its message, so every Log call in this class has no effect.
    /// </summary>
    public static void Log(string message)
    {
    }

    /// <summary>
    /// Full shutdown: stops and forgets the write thread and queue, calls CloseWiimote on every
    /// controller, then replaces the list with a new empty one. Each step catches its own
    /// exceptions and records and clears the VB error state, so a failure in one step does not stop
    /// the rest.
    /// </summary>
    public static void DisposeWiimotes()
    {
        Log("Dispose Wiimotes");
        if (writeThread is object)
        {
            // Gives the write thread 250 ms before it is told to stop.
            Thread.Sleep(250);
        }

        Log("1"); // stop write thread
        try
        {
            if (writeThread is object)
            {
                stopWriteThread = true; // tell thread to stop
                                        // wait while it finishes
                while (writeThread.IsAlive)
                    Thread.Sleep(3);
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("2");
        try
        {
            writeThread = null;
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        // Cleared before the queue is dropped so that the thread started by the next QueueWrite
        // runs normally.
        stopWriteThread = false;
        Log("3");
        try
        {
            if (writeQueue is object)
                writeQueue.Clear();
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        try
        {
            // With the queue null, the next QueueWrite creates a fresh queue and thread.
            writeQueue = null;
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("6");
        // CloseWiimote is called on every device in each of 19 passes; an exception that escapes a
        // pass ends that pass and the next one starts.
        for (int pass = 1; pass <= 19; pass++)
        {
            Log("a");
            try
            {
                foreach (WiimoteDevice device in Wiimotes)
                {
                    Log("aa");
                    if (device is object)
                    {
                        Log("aaa");
                        Log("aaa22");
                    }

                    Log(pass.ToString());
                    try
                    {
                        CloseWiimote(device);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }

                    Log("c");
                    Log("e");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        for (int pass = 1; pass <= 19; pass++)
        {
            Log("aa2");
            try
            {
                foreach (WiimoteDevice device in GetWiimotes())
                {
                    Log("ab2");
                    Log("ac2");
                    Log("ad2");
                    Log("ae2");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        for (int pass = 1; pass <= 19; pass++)
        {
            Log("a2");
            try
            {
                foreach (WiimoteDevice device in Wiimotes)
                {
                    Log("b2");
                    Log("c2");
                    Log("d2");
                    Log("e2");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        Log("f");
        try
        {
            Wiimotes.Clear();
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("g");
        try
        {
            Wiimotes = null;
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("h");
        // A new list replaces the old one, so any reference to the old list held elsewhere keeps
        // seeing it empty.
        Wiimotes = new List<WiimoteDevice>();
    }

    /// <summary>
    /// Calls CloseWiimote on every non-null controller in 19 passes and resets the list like
    /// DisposeWiimotes, but leaves the write thread and queue running.
    /// </summary>
    public static void DisposeWiimotesLite() // lite dispose
    {
        Log("Dispose Wiimotes LIte");
        for (int pass = 1; pass <= 19; pass++)
        {
            Log("a");
            try
            {
                foreach (WiimoteDevice device in Wiimotes)
                {
                    if (device is object)
                    {
                        Log("aaa");
                        Log("wa");

                        Log(pass.ToString());
                        try
                        {
                            CloseWiimote(device);
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }

                        Log("c");
                        Log("e");
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        for (int pass = 1; pass <= 19; pass++)
        {
            Log("aa2");
            try
            {
                foreach (WiimoteDevice device in Wiimotes)
                {
                    Log("ab2");
                    Log("ac2");
                    Log("ad2");
                    Log("ae2");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        Log("f");
        try
        {
            Wiimotes.Clear();
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("g");
        try
        {
            Wiimotes = null;
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        Log("h");
        Wiimotes = new List<WiimoteDevice>();
        Log("6");
    }

    /// <summary>
    /// Returns and clears ExitFlag, so each exit request is reported once.
    /// </summary>
    public static bool ConsumeExitRequest()
    {
        if (ExitFlag)
        {
            ExitFlag = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Polls all controllers once: it reads their pending input reports, raises ExitFlag when Plus,
    /// B, One, Minus, A, Two, Home, Right or Left is held, and returns true only when Home is held.
    /// It returns false without polling when no controller is connected or known, or when that
    /// lookup throws.
    /// </summary>
    public static bool CheckJoystickExit() // checks button inputs to exit
    {
        Log("Start CheckJoystickExit");
        LastCheckTicks = Environment.TickCount;
        try
        {
            // Passes when the first list entry has a handle, or otherwise when a plain or plus
            // controller is known.
            if (!HasConnectedWiimote())
            {
                if (!HasKnownWiimote())
                {
                    Log("No wiimotes");
                    return false;
                }
            }
            else
            {
                Log("has wiimotes a");
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            Log("Exception finding wiimotes");
            ProjectData.ClearProjectError();
            return false;
        }

        bool exitRequested = false;
        if (HasConnectedWiimote())
        {
            Log("Has Wiimotes");
            // go through all attached wiimotes, if they have button data set exit, if home is pressed on any wiimote stop and exit.
            foreach (WiimoteDevice device in GetWiimotes())
            {
                if (device is object)
                {
                    Log("Wiimote Not Nothing");
                    bool hadData = false;
                    try
                    {
                        // ProcessReport returns the read byte count, so this loop keeps reading
                        // until nothing is waiting or an error occurs; an exception also ends it
                        // and is swallowed.
                        while (device.ProcessReport() > 0)
                        {
                            Log("wiimoted has data");
                            hadData = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }

                    if (hadData)
                    {
                        // Up and Down are not in this list, so they never set ExitFlag.
                        if (device.GetButtons().IsPlusPressed() || device.GetButtons().IsBPressed() || device.GetButtons().IsOnePressed() || device.GetButtons().IsMinusPressed() || device.GetButtons().IsAPressed() || device.GetButtons().IsTwoPressed() || device.GetButtons().IsHomePressed() || device.GetButtons().IsRightPressed() || device.GetButtons().IsLeftPressed())
                        {
                            ExitFlag = true;
                        }

                        // home on any wiimote will exit program
                        if (device.GetButtons().IsHomePressed())
                        {
                            exitRequested = true;
                            // Home stops the scan, so later controllers are not read in this call.
                            break;
                        }
                    }
                }
            }
        }

        // Both branches call DisposeWiimotesLite, so the controller list is emptied after every
        // check and must be refilled before the next one.
        if (CheckCounter == 0)
        {
            try
            {
                DisposeWiimotesLite();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
        else
        {
            try
            {
                DisposeWiimotesLite();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        CheckCounter += 1;
        // Values run from 1 to 500; the call that would reach 501 sets it to 0.
        if (CheckCounter > 500) // resets so it stops increasing after a while
        {
            CheckCounter = 0;
        }

        Log("Finish CheckJoystickExit");
        return exitRequested;
    }

    // Verifies if there are wiimotes connected by the user.
    public static bool HasConnectedWiimote()
    {
        // Only the first list entry is checked: it must exist, be non-null and have a non-zero
        // handle.
        return GetWiimotes().Count > 0 && GetWiimotes()[0] is object && !GetWiimotes()[0].GetHandle().Equals(IntPtr.Zero);
    }

    /// <summary>
    /// Returns -2 for a zero handle, otherwise 0 once the request is queued; the report is sent
    /// later by the write thread, and its result is not reported back.
    /// </summary>
    public static int QueueWrite(nint handle, byte[] data)
    {
        if (handle.Equals(IntPtr.Zero))
        {
            return -2;
        }

        if (writeQueue is null)
        {
            // initialize queue and write thread
            writeQueue = new Queue<WriteRequest>();
            // The queue exists before the thread starts, which the thread's loop needs since it
            // locks on writeQueue.
            writeThread = new Thread(new ThreadStart(WriteThreadLoop));
            writeThread.Start();
            // add to queue
            WriteRequest request = new WriteRequest();
            request.Handle = handle;
            request.Data = data;
            lock (writeQueue)
                writeQueue.Enqueue(request);
        }
        else
        {
            // write thread is running so add to queue
            WriteRequest request = new WriteRequest();
            request.Handle = handle;
            request.Data = data;
            lock (writeQueue)
                writeQueue.Enqueue(request);
        }

        return 0;
    }

    /// <summary>
    /// Sends at most one queued report per pass, then sleeps WriteDelayMs. While WritesPaused is
    /// set, it only polls every 5 ms. It exits when stopWriteThread is set, after finishing the
    /// current request and one more delay.
    /// </summary>
    private static void WriteThreadLoop() // thread to write queued data with timing
    {
        while (true)
        {
            if (WritesPaused)
            {
                // if writing is paused then just sleep
                Thread.Sleep(5);
                if (stopWriteThread)
                {
                    Thread.Sleep(WriteDelayMs);
                    return;
                }

                continue;
            }

            lock (writeQueue)
            {
                if (writeQueue.Count != 0)
                {
                    WriteRequest request = writeQueue.Dequeue();
                    try
                    {
                        // The result of hid_write is ignored and exceptions are swallowed, so a
                        // failed report is lost.
                        HidApi.hid_write(request.Handle, request.Data, new UIntPtr(Convert.ToUInt32(request.Data.Length)));
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }

                if (stopWriteThread)
                {
                    Thread.Sleep(WriteDelayMs);
                    break;
                }
            }

            Thread.Sleep(WriteDelayMs);
        }
    }

    /// <summary>
    /// Reads one input report into data: the handle is switched to non-blocking, and hid_read
    /// returns the byte count, 0 when none is waiting, or a negative value on error; -2 means a
    /// zero handle.
    /// </summary>
    public static int WriteReport(nint handle, byte[] data) // reads a report without blocking
    {
        if (handle.Equals(IntPtr.Zero))
        {
            return -2;
        }
        else
        {
            HidApi.hid_set_nonblocking(handle, 1);
            return HidApi.hid_read(handle, data, new UIntPtr(Convert.ToUInt32(data.Length)));
        }
    }

    /// <summary>
    /// One queued output report: the target handle and the full bytes, report ID first.
    /// </summary>
    private class WriteRequest
    {

        public nint Handle;
        public byte[] Data;
    }
}
