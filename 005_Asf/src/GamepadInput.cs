/*
 * Polls joystick devices through the Joystick wrapper and up to four pads through PadReader, and
 * turns their state into yes/no input checks, injected key presses and named command strings. Most
 * checks first call IsDeviceButtonDown, which polls one device and copies its state into the
 * shared static stickState, and then read buttonStates from Joystick.GetButtons, so those fields
 * describe the device polled last. Connect, Initialize and Reconnect build and tear down the
 * devices array. Several entry points re-enumerate devices when FeatureToggles.IsHidden has been
 * set. Loops over devices and pad slots share AppState.BatchIndex as their counter, so a helper
 * that resets it must run before such a loop, not inside it.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

public class GamepadInput
{
/// <summary>
/// Initialize sets this true, together with the next two flags, for each device whose IsWiimote is
/// true. While all three are false, IsDeviceButtonDown probes WiimoteManager every six seconds, and
/// hasGamepadDevice or hasXboxDevice gates the Wiimote exit checks.
/// </summary>
public static bool hasGamepadDevice;

public static bool hasXboxDevice;

/// <summary>
/// Unlike the other two flags, nothing in this class sets this back to false, so once a Wiimote has
/// been seen the periodic probe in IsDeviceButtonDown stops for good.
/// </summary>
public static bool hasXboxDeviceSeen;

public static int stateGeneration;

/// <summary>
/// Static and shared by every instance: each successful poll in IsDeviceButtonDown overwrites it,
/// and the stick, POV and mapping checks that follow read it.
/// </summary>
public static Joystick.JoystickState stickState;

/// <summary>
/// Last report read from PadReader; AreNoPadCodesHeld reads this field, so it must be refreshed for
/// the slot being tested first.
/// </summary>
public static PadReport currentPad;

/// <summary>
/// Button array from the latest Joystick.GetButtons call; the mapping helpers index it by button
/// code and report no match while it is null.
/// </summary>
public static bool[] buttonStates;

public static bool initialized = default(bool);

/// <summary>
/// Devices created by Initialize. After a failed or reset connection it holds one entry with no
/// Device, which the polling methods treat as absent unless it reports IsWiimote.
/// </summary>
public Joystick.JoystickDevice[] devices = null;

/// <summary>
/// Attached device count minus one, so -1 means none; compared with a fresh count to detect
/// insertions and removals.
/// </summary>
public int lastDeviceCount = -1;

public static int noDeviceIndex = -1;

/// <summary>
/// Tick count at which the pad big button was first seen held, or 0 when it is not held;
/// UpdateGuideHold maintains it and the long-press checks measure from it.
/// </summary>
private int guideHoldStart;

/// <summary>
/// Latched true when any PadReader call throws. Nothing in this class clears it, so pad input stays
/// off for the life of the instance.
/// </summary>
private bool padReaderFailed;

/// <summary>
/// Index of the first device that produced input in DispatchKeyEvents; once set, only that device
/// is translated to keys, while -1 lets every device through.
/// </summary>
public int lastPressedIndex = -1;

/// <summary>
/// Tick count of the last Wiimote probe in IsDeviceButtonDown, or 0 before the probe timer has
/// started.
/// </summary>
private int lastWiimoteCheck = 0;

/// <summary>
/// Reports whether any input is present: a device-count change, a Wiimote exit request, any
/// joystick button or a stick past ±500, or one of a set of pad buttons reading 0 on a connected
/// pad in slots 0 to 3.
/// </summary>
public bool HasAnyInput()
{
// FeatureToggles.IsHidden acts as a one-shot request to recount devices; clearing it first makes
// the recount run once per request.
if (FeatureToggles.IsHidden)
{
FeatureToggles.IsHidden = false;
int num = 0;
try
{
// GetDeviceCount minus one gives an upper index, so two devices give 1. If the call throws, num
// stays 0 and is treated as one device.
num = Joystick.GetDeviceCount() - 1;
}
catch
{
}
// On a count change both input queues are emptied and the connection is rebuilt. This call then
// returns true only if Reconnect succeeds, and InputSettings.IsEnabled follows that result.
if (num != lastDeviceCount)
{
InputBuffers.Clear(ref InputBuffers.KeyQueue);
InputBuffers.Clear(ref InputBuffers.CommandQueue);
if (lastDeviceCount != num)
{
// A smaller value than before means a device went away. Example: lastDeviceCount 1 and num 0 logs
// a removal with 1 attached device.
if (num < 0 | num < lastDeviceCount)
{
DebugLog.Write("Gamepad removed. Attached devices: " + Conversions.ToString(num + 1));
}
else
{
DebugLog.Write("Gamepad inserted. Attached devices: " + Conversions.ToString(num + 1));
}
}
lastDeviceCount = num;
// With no devices, Reconnect(initAll: true) only releases the old devices and resets the array; it
// returns before trying to connect.
if (num < 0)
{
try
{
Reconnect(initAll: true);
}
catch
{
}
return false;
}
try
{
if (Reconnect())
{
InputSettings.IsEnabled = true;
return true;
}
}
catch
{
}
InputSettings.IsEnabled = false;
return false;
}
}
if (!InputSettings.IsEnabled)
{
return false;
}
if (hasGamepadDevice | hasXboxDevice)
{
try
{
if (WiimoteManager.ConsumeExitRequest())
{
return true;
}
}
catch
{
}
}
try
{
// Each device that polls counts as input if any button is down or either axis is beyond ±500. The
// bounds are strict, so an axis at exactly ±500 is idle.
int num3 = ArrayUtil.UpperBound(devices);
for (int i = 0; i <= num3; i++)
{
if (IsDeviceButtonDown(i))
{
buttonStates = Joystick.GetButtons();
int num5 = ArrayUtil.UpperBound(buttonStates);
for (int k = 0; k <= num5; k++)
{
if (buttonStates[k])
{
return true;
}
}
if (stickState.X < -500)
{
return true;
}
if (stickState.Y < -500)
{
return true;
}
if (stickState.X > 500)
{
return true;
}
if (stickState.Y > 500)
{
return true;
}
}
}
}
catch
{
}
if (padReaderFailed)
{
return false;
}
try
{
// Slots 0 to 3 are read in turn, with AppState.BatchIndex as the slot counter; the first connected
// pad with any listed button reading 0 ends the scan with true.
AppState.BatchIndex = 0;
while (true)
{
currentPad = PadReader.GetState((LogLevel)AppState.BatchIndex);
if (currentPad.IsConnected() && currentPad.Buttons().A() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().B() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().X() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().Y() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().LeftShoulder() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().LeftStick() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().RightStick() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().Back() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.Buttons().Start() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.DPad().Left() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.DPad().Right() == 0)
{
return true;
}
if (currentPad.IsConnected() && currentPad.DPad().Up() == 0)
{
return true;
}
AppState.BatchIndex++;
if (AppState.BatchIndex > 3)
{
break;
}
}
return false;
}
catch
{
padReaderFailed = true;
}
return false;
}

/// <summary>
/// Scans pad slots 0 to 3 for a connected pad whose BigButton reads 0. The first such scan starts
/// the hold timer, and later scans keep the start, so the hold lasts for the current tick count
/// minus guideHoldStart. Any scan without it resets the timer to 0.
/// </summary>
private void UpdateGuideHold()
{
if (padReaderFailed)
{
return;
}
bool flag = false;
try
{
AppState.BatchIndex = 0;
while (true)
{
PadReport pad = PadReader.GetState((LogLevel)AppState.BatchIndex);
if (pad.IsConnected() && pad.Buttons().BigButton() == 0)
{
flag = true;
break;
}
AppState.BatchIndex++;
if (AppState.BatchIndex > 3)
{
break;
}
}
if (flag)
{
if (guideHoldStart == 0)
{
guideHoldStart = AppState.MainForm.GetTickCount();
}
}
else
{
guideHoldStart = 0;
}
}
catch
{
// A failure disables pad reading and drops any hold in progress.
padReaderFailed = true;
guideHoldStart = 0;
}
}

/// <summary>
/// Returns true only for the navigation trigger: a Wiimote joystick exit, a big-button hold, every
/// InputSettings.NavigationButtons code held on a joystick, button 4 on a Wiimote, or every
/// navigation code reading 0 on a connected pad.
/// </summary>
public bool HasNavigationInput()
{
if (FeatureToggles.IsHidden)
{
FeatureToggles.IsHidden = false;
int num = 0;
try
{
num = Joystick.GetDeviceCount() - 1;
}
catch
{
}
if (num != lastDeviceCount)
{
InputBuffers.Clear(ref InputBuffers.KeyQueue);
InputBuffers.Clear(ref InputBuffers.CommandQueue);
if (lastDeviceCount != num)
{
if (num < 0 | num < lastDeviceCount)
{
DebugLog.Write("Gamepad removed. Attached devices: " + Conversions.ToString(num + 1));
}
else
{
DebugLog.Write("Gamepad inserted. Attached devices: " + Conversions.ToString(num + 1));
}
}
else
{
DebugLog.Write("Gamepads refreshed");
}
lastDeviceCount = num;
if (num < 0)
{
try
{
Reconnect(initAll: true);
}
catch
{
}
return false;
}
try
{
if (Reconnect())
{
InputSettings.IsEnabled = true;
return true;
}
}
catch
{
}
InputSettings.IsEnabled = false;
return false;
}
}
if (!InputSettings.IsEnabled)
{
return false;
}
try
{
if (!InputSettings.IsEnabled)
{
return false;
}
if (hasGamepadDevice | hasXboxDevice)
{
try
{
if (WiimoteManager.CheckJoystickExit())
{
return true;
}
}
catch
{
}
}
// UpdateGuideHold reuses AppState.BatchIndex, so it has to run before the device loop below resets
// that counter to 0.
UpdateGuideHold();
// In state 1 a hold counts once it passes 2600 ms and only up to 15000 ms, and either way the
// timer resets. Example: start 10000 and now 12700 gives 2700, so the call returns true; now 26000
// gives 16000, so the timer clears and the other checks run.
if (AppState.StateCode == 1 && guideHoldStart != 0 && AppState.MainForm.GetTickCount() - guideHoldStart > 2600)
{
if (AppState.MainForm.GetTickCount() - guideHoldStart <= 15000)
{
guideHoldStart = 0;
return true;
}
guideHoldStart = 0;
}
int num3 = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num3)
{
if (IsDeviceButtonDown(AppState.BatchIndex))
{
buttonStates = Joystick.GetButtons();
// AreAllCodesHeld reads the stickState set by this poll and the buttonStates fetched just before,
// so the poll has to come first.
if (AreAllCodesHeld(InputSettings.NavigationButtons, AppState.BatchIndex))
{
return true;
}
// Wiimote devices also accept button index 4 on its own.
if (devices[AppState.BatchIndex].IsWiimote && buttonStates[4])
{
return true;
}
}
AppState.BatchIndex++;
}
if (!padReaderFailed)
{
try
{
AppState.BatchIndex = 0;
while (true)
{
currentPad = PadReader.GetState((LogLevel)AppState.BatchIndex);
// A connected pad matches only when every navigation code reads 0 on it.
if (currentPad.IsConnected() && AreNoPadCodesHeld(InputSettings.NavigationButtons, AppState.BatchIndex))
{
return true;
}
AppState.BatchIndex++;
if (AppState.BatchIndex > 3)
{
break;
}
}
return false;
}
catch
{
padReaderFailed = true;
}
}
}
catch
{
}
return false;
}

/// <summary>
/// Returns true for the action trigger: in state 2 a big-button hold between 5000 and 15000 ms, or
/// any device that holds every code in InputSettings.ActionButtons. It neither recounts devices nor
/// reads pad buttons other than the big button.
/// </summary>
public bool HasActionInput()
{
try
{
if (!InputSettings.IsEnabled)
{
return false;
}
if (AppState.StateCode == 2)
{
UpdateGuideHold();
// Example: a hold that started at tick 1000 and is checked at 6500 has lasted 5500 ms, which is
// over 5000, so the call returns true and resets the timer.
if (guideHoldStart != 0 && AppState.MainForm.GetTickCount() - guideHoldStart > 5000)
{
if (AppState.MainForm.GetTickCount() - guideHoldStart <= 15000)
{
guideHoldStart = 0;
return true;
}
guideHoldStart = 0;
}
}
int num = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num)
{
if (IsDeviceButtonDown(AppState.BatchIndex))
{
buttonStates = Joystick.GetButtons();
if (AreAllCodesHeld(InputSettings.ActionButtons, AppState.BatchIndex))
{
return true;
}
}
AppState.BatchIndex++;
}
return false;
}
catch
{
}
return false;
}

/// <summary>
/// Tests the active KeyBindings combo. A device or connected pad matches when every part the combo
/// marks as required is held; unmarked parts are ignored, so a combo with no part marked matches
/// the first device that polls. In state 1 a big-button hold of 5000 to 15000 ms also matches.
/// </summary>
public bool HasMappedInput()
{
bool flag = true;
if (FeatureToggles.IsHidden)
{
FeatureToggles.IsHidden = false;
int num = 0;
try
{
num = Joystick.GetDeviceCount() - 1;
}
catch
{
}
if (num != lastDeviceCount)
{
InputBuffers.Clear(ref InputBuffers.KeyQueue);
InputBuffers.Clear(ref InputBuffers.CommandQueue);
if (lastDeviceCount != num)
{
if (num < 0 | num < lastDeviceCount)
{
DebugLog.Write("Gamepad removed. Attached devices: " + Conversions.ToString(num + 1));
}
else
{
DebugLog.Write("Gamepad inserted. Attached devices: " + Conversions.ToString(num + 1));
}
}
lastDeviceCount = num;
if (num < 0)
{
try
{
Reconnect(initAll: true);
}
catch
{
}
return false;
}
try
{
if (Reconnect())
{
InputSettings.IsEnabled = true;
return true;
}
}
catch
{
}
InputSettings.IsEnabled = false;
return false;
}
}
if (!InputSettings.IsEnabled)
{
return false;
}
try
{
if (!InputSettings.IsEnabled)
{
return false;
}
if (AppState.StateCode == 1)
{
UpdateGuideHold();
if (guideHoldStart != 0 && AppState.MainForm.GetTickCount() - guideHoldStart > 5000)
{
if (AppState.MainForm.GetTickCount() - guideHoldStart <= 15000)
{
guideHoldStart = 0;
return true;
}
guideHoldStart = 0;
}
}
int num3 = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num3)
{
if (IsDeviceButtonDown(AppState.BatchIndex))
{
// flag starts true for each polled device, and any required part that is not held clears it.
flag = true;
bool[] array = Joystick.GetButtons();
// CopyArray is given a 33-entry target; the UpperBound guards below still protect indexes 6 to 11.
array = (bool[])ResourceHelper.CopyArray(array, new bool[33]);
// Stick parts use the same strict ±500 bounds as elsewhere: Left needs X below -500, Right X above
// 500, Up Y below -500 and Down Y above 500.
if (KeyBindings.Active.Combo.Left & stickState.X >= -500)
{
flag = false;
}
if (KeyBindings.Active.Combo.Right & stickState.X <= 500)
{
flag = false;
}
if (KeyBindings.Active.Combo.Up & stickState.Y >= -500)
{
flag = false;
}
if (KeyBindings.Active.Combo.Down & stickState.Y <= 500)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button1 & !array[0])
{
flag = false;
}
if (KeyBindings.Active.Combo.Button2 & !array[1])
{
flag = false;
}
if (KeyBindings.Active.Combo.Button3 & !array[2])
{
flag = false;
}
if (KeyBindings.Active.Combo.Button4 & !array[3])
{
flag = false;
}
if (KeyBindings.Active.Combo.Button5 & !array[4])
{
flag = false;
}
if (KeyBindings.Active.Combo.Button6 & !array[5])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 5 && KeyBindings.Active.Combo.Button7 & !array[6])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 6 && KeyBindings.Active.Combo.Button8 & !array[7])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 7 && KeyBindings.Active.Combo.Button9 & !array[8])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 8 && KeyBindings.Active.Combo.Button10 & !array[9])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 9 && KeyBindings.Active.Combo.Button11 & !array[10])
{
flag = false;
}
if (ArrayUtil.UpperBound(array) > 10 && KeyBindings.Active.Combo.Button12 & !array[11])
{
flag = false;
}
if (flag)
{
return true;
}
}
AppState.BatchIndex++;
}
}
catch
{
}
if (!padReaderFailed)
{
try
{
AppState.BatchIndex = 0;
while (true)
{
// For pads, directions come from the DPad and Button1 to Button10 map in order to A, B, X, Y, the
// two shoulders, Back, Start and the two stick buttons; a part counts as held when it reads 0.
currentPad = PadReader.GetState((LogLevel)AppState.BatchIndex);
if (currentPad.IsConnected())
{
flag = true;
if (KeyBindings.Active.Combo.Left & currentPad.DPad().Left() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Right & currentPad.DPad().Right() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Up & currentPad.DPad().Up() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Down & currentPad.DPad().Down() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button1 & currentPad.Buttons().A() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button2 & currentPad.Buttons().B() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button3 & currentPad.Buttons().X() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button4 & currentPad.Buttons().Y() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button5 & currentPad.Buttons().LeftShoulder() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button6 & currentPad.Buttons().RightShoulder() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button7 & currentPad.Buttons().Back() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button8 & currentPad.Buttons().Start() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button9 & currentPad.Buttons().LeftStick() != 0)
{
flag = false;
}
if (KeyBindings.Active.Combo.Button10 & currentPad.Buttons().RightStick() != 0)
{
flag = false;
}
if (flag)
{
return true;
}
}
AppState.BatchIndex++;
if (AppState.BatchIndex > 3)
{
break;
}
}
}
catch
{
padReaderFailed = true;
}
}
return false;
}

/// <summary>
/// Turns a device's stick and first six buttons into key presses and releases through KeyInjector.
/// A press is sent only for a key not already in InputSettings.HeldKeys and a release only for one
/// that is, and HeldKeys then takes the new mask. The result is false in every path.
/// </summary>
public bool DispatchKeyEvents()
{
KeyBindings.ButtonMask pressed = default(KeyBindings.ButtonMask);
try
{
if (!InputSettings.IsEnabled)
{
return false;
}
int num = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num)
{
// Once a device has produced input, lastPressedIndex restricts translation to that device and the
// others are skipped.
if (lastPressedIndex < 0 || lastPressedIndex == AppState.BatchIndex)
{
if (IsDeviceButtonDown(AppState.BatchIndex))
{
bool[] obj = (bool[])ResourceHelper.CopyArray(Joystick.GetButtons(), new bool[33]);
bool flag = false;
// Wiimote axes are turned a quarter: X below -500 gives Down, X above 500 Up, Y below -500 Left
// and Y above 500 Right, unlike the plain mapping below.
if (devices[AppState.BatchIndex].IsWiimote)
{
if (stickState.X < -500)
{
pressed.Down = true;
flag = true;
}
if (stickState.X > 500)
{
pressed.Up = true;
flag = true;
}
if (stickState.Y < -500)
{
pressed.Left = true;
flag = true;
}
if (stickState.Y > 500)
{
pressed.Right = true;
flag = true;
}
}
else
{
if (stickState.X < -500)
{
pressed.Left = true;
flag = true;
}
if (stickState.X > 500)
{
pressed.Right = true;
flag = true;
}
if (stickState.Y < -500)
{
pressed.Up = true;
flag = true;
}
if (stickState.Y > 500)
{
pressed.Down = true;
flag = true;
}
}
if (obj[0])
{
pressed.Button1 = true;
flag = true;
}
if (obj[1])
{
pressed.Button2 = true;
flag = true;
}
if (obj[2])
{
pressed.Button3 = true;
flag = true;
}
if (obj[3])
{
pressed.Button4 = true;
flag = true;
}
if (obj[4])
{
pressed.Button5 = true;
flag = true;
}
if (obj[5])
{
pressed.Button6 = true;
flag = true;
}
if (flag)
{
lastPressedIndex = AppState.BatchIndex;
}
// Every key follows the same edge rule: SendKey with false as its fourth argument on a new press,
// and the three-argument form when a held key is no longer in the mask.
if (pressed.Left)
{
if (!InputSettings.HeldKeys.Left)
{
KeyInjector.SendKey(1, 37, true, false);
}
}
else if (InputSettings.HeldKeys.Left)
{
KeyInjector.SendKey(1, 37, true);
}
if (pressed.Right)
{
if (!InputSettings.HeldKeys.Right)
{
KeyInjector.SendKey(1, 39, true, false);
}
}
else if (InputSettings.HeldKeys.Right)
{
KeyInjector.SendKey(1, 39, true);
}
if (pressed.Down)
{
if (!InputSettings.HeldKeys.Down)
{
KeyInjector.SendKey(1, 40, true, false);
}
}
else if (InputSettings.HeldKeys.Down)
{
KeyInjector.SendKey(1, 40, true);
}
if (pressed.Up)
{
if (!InputSettings.HeldKeys.Up)
{
KeyInjector.SendKey(1, 38, true, false);
}
}
else if (InputSettings.HeldKeys.Up)
{
KeyInjector.SendKey(1, 38, true);
}
if (pressed.Button1)
{
if (!InputSettings.HeldKeys.Button1)
{
KeyInjector.SendKey(1, 17, true, false);
}
}
else if (InputSettings.HeldKeys.Button1)
{
KeyInjector.SendKey(1, 17, true);
}
if (pressed.Button3)
{
if (!InputSettings.HeldKeys.Button3)
{
KeyInjector.SendKey(1, 18, true, false);
}
}
else if (InputSettings.HeldKeys.Button3)
{
KeyInjector.SendKey(1, 18, true);
}
// Button5 is not translated for Wiimote devices.
if (!devices[AppState.BatchIndex].IsWiimote)
{
if (pressed.Button5)
{
if (!InputSettings.HeldKeys.Button5)
{
KeyInjector.SendKey(1, 32, true, false);
}
}
else if (InputSettings.HeldKeys.Button5)
{
KeyInjector.SendKey(1, 32, true);
}
}
if (pressed.Button4)
{
if (!InputSettings.HeldKeys.Button4)
{
KeyInjector.SendKey(1, 53, true, false);
}
}
else if (InputSettings.HeldKeys.Button4)
{
KeyInjector.SendKey(1, 53, true);
}
if (pressed.Button2)
{
if (!InputSettings.HeldKeys.Button2)
{
KeyInjector.SendKey(1, 49, true, false);
}
}
else if (InputSettings.HeldKeys.Button2)
{
KeyInjector.SendKey(1, 49, true);
}
// Storing the mask makes the next call compare against this one, so a direction held down sends a
// single press until it is let go.
InputSettings.HeldKeys = pressed;
}
}
AppState.BatchIndex++;
}
}
catch
{
}
return false;
}

/// <summary>
/// Sends the release form of SendKey for every key marked in InputSettings.HeldKeys, with the same
/// key codes as DispatchKeyEvents plus one for Button6. HeldKeys itself is left as it is, and the
/// result is false in every path.
/// </summary>
public bool ReleaseHeldKeys()
{
try
{
if (InputSettings.HeldKeys.Left)
{
KeyInjector.SendKey(1, 37, true);
}
if (InputSettings.HeldKeys.Right)
{
KeyInjector.SendKey(1, 39, true);
}
if (InputSettings.HeldKeys.Down)
{
KeyInjector.SendKey(1, 40, true);
}
if (InputSettings.HeldKeys.Up)
{
KeyInjector.SendKey(1, 38, true);
}
if (InputSettings.HeldKeys.Button1)
{
KeyInjector.SendKey(1, 17, true);
}
if (InputSettings.HeldKeys.Button2)
{
KeyInjector.SendKey(1, 49, true);
}
if (InputSettings.HeldKeys.Button3)
{
KeyInjector.SendKey(1, 18, true);
}
if (InputSettings.HeldKeys.Button4)
{
KeyInjector.SendKey(1, 53, true);
}
if (InputSettings.HeldKeys.Button5)
{
KeyInjector.SendKey(1, 32, true);
}
if (InputSettings.HeldKeys.Button6)
{
KeyInjector.SendKey(1, 50, true);
}
}
catch
{
}
return default(bool);
}

/// <summary>
/// Returns true when a polled device has button index 5 down, or when a connected pad in slots 0 to
/// 3 has RightShoulder reading 0.
/// </summary>
public bool HasMenuInput()
{
if (!InputSettings.IsEnabled)
{
return default(bool);
}
try
{
int num = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num)
{
if (IsDeviceButtonDown(AppState.BatchIndex))
{
buttonStates = Joystick.GetButtons();
// The bound check keeps devices with five or fewer buttons from indexing past their array.
if (ArrayUtil.UpperBound(buttonStates) >= 5 && buttonStates[5])
{
return true;
}
}
AppState.BatchIndex++;
}
}
catch
{
}
if (padReaderFailed)
{
return false;
}
try
{
AppState.BatchIndex = 0;
while (true)
{
currentPad = PadReader.GetState((LogLevel)AppState.BatchIndex);
if (currentPad.IsConnected() && currentPad.Buttons().RightShoulder() == 0)
{
return true;
}
AppState.BatchIndex++;
if (AppState.BatchIndex > 3)
{
break;
}
}
return false;
}
catch
{
padReaderFailed = true;
return false;
}
}

/// <summary>
/// Turns the first active device into a command string such as UP, ENTER or PAGEDOWN and records it
/// in InputSettings.LastCommand, resetting the repeat state when the command changes. The return
/// value tells whether a command was derived before the list-view remapping and the diagonal
/// filter, so it can be true even when nothing new is stored.
/// </summary>
public bool TryDispatchCommand()
{
if (AppState.MainForm.IsClosing)
{
return false;
}
if (FeatureToggles.IsHidden)
{
FeatureToggles.IsHidden = false;
int num = 0;
try
{
num = Joystick.GetDeviceCount() - 1;
}
catch
{
}
if (num != lastDeviceCount)
{
InputBuffers.Clear(ref InputBuffers.KeyQueue);
InputBuffers.Clear(ref InputBuffers.CommandQueue);
if (lastDeviceCount != num)
{
if (num < 0 | num < lastDeviceCount)
{
DebugLog.Write("Gamepad removed. Attached devices: " + Conversions.ToString(num + 1));
}
else
{
DebugLog.Write("Gamepad inserted. Attached devices: " + Conversions.ToString(num + 1));
}
}
lastDeviceCount = num;
if (num < 0)
{
try
{
Reconnect(initAll: true);
}
catch
{
}
return false;
}
try
{
if (Reconnect())
{
InputSettings.IsEnabled = true;
return true;
}
}
catch
{
}
InputSettings.IsEnabled = false;
return false;
}
}
if (!InputSettings.IsEnabled)
{
return false;
}
// Runs under AppState.SyncLock, and every path inside the lock returns.
lock (AppState.SyncLock)
{
// While suspended, calls return false until the tick count reaches SuspendUntil. The call that
// clears the suspension still returns false, so commands resume on the next call.
if (InputSettings.IsSuspended)
{
if (InputSettings.SuspendUntil > AppState.MainForm.GetTickCount())
{
return false;
}
InputSettings.IsSuspended = false;
return false;
}
if (InputSettings.IsBlocked)
{
return false;
}
bool flag = false;
bool flag2 = false;
bool found = false;
string pressedButtons = "";
int num3 = ArrayUtil.UpperBound(devices);
int i = 0;
// Finds the first device with any button down, a stick past ±500 or a non-negative POV entry; the
// break keeps i at that device's index. Raw input sets IsInputHeld here even when no command
// results.
for (; i <= num3; i++)
{
if (IsDeviceButtonDown(i))
{
buttonStates = Joystick.GetButtons();
int num4 = 0;
foreach (bool down in buttonStates)
{
if (down)
{
// Button indexes are gathered as text only to test for emptiness; buttons 0 and 2 give "02".
pressedButtons += num4.ToString();
}
num4++;
}
if (TextComparer.CompareStrings(pressedButtons, "", false) != 0)
{
found = true;
InputSettings.IsInputHeld = true;
}
if (stickState.X < -500 || stickState.X > 500 || stickState.Y < -500 || stickState.Y > 500)
{
found = true;
InputSettings.IsInputHeld = true;
}
if (stickState.Povs != null)
{
int num6 = ArrayUtil.UpperBound(stickState.Povs);
for (int k = 0; k <= num6; k++)
{
if (stickState.Povs[k] >= 0)
{
found = true;
InputSettings.IsInputHeld = true;
break;
}
}
}
}
if (found)
{
break;
}
}
// Each later assignment to s overrides the earlier ones, so the order of the checks sets their
// priority; INFO for buttons 0, 1 and 2 is checked last and wins over MENU and the single-button
// commands. flag marks a horizontal result and flag2 a vertical one.
string s = "";
if (found)
{
// The fixed button layout applies unless a custom mapping is on, and Wiimote devices always use
// it.
if (!InputSettings.UseCustomMapping || devices[i].IsWiimote)
{
// Only the first non-negative POV entry is used.
if (stickState.Povs != null)
{
int num7 = ArrayUtil.UpperBound(stickState.Povs);
for (int l = 0; l <= num7; l++)
{
int num8 = 0;
num8 = stickState.Povs[l];
if (num8 >= 0)
{
if (IsPovUp(num8))
{
s = "UP";
flag2 = true;
}
if (IsPovDown(num8))
{
s = "DOWN";
flag2 = true;
}
if (IsPovLeft(num8))
{
s = "LEFT";
flag = true;
}
if (IsPovRight(num8))
{
s = "RIGHT";
flag = true;
}
break;
}
}
}
// IsForced sets the order of the axis checks: normally vertical runs last and wins a diagonal,
// while forced mode lets horizontal win.
if (!AppState.IsForced)
{
if (stickState.X < -500)
{
s = "LEFT";
flag = true;
}
if (stickState.X > 500)
{
s = "RIGHT";
flag = true;
}
if (stickState.Y < -500)
{
s = "UP";
flag2 = true;
}
if (stickState.Y > 500)
{
s = "DOWN";
flag2 = true;
}
}
else
{
if (stickState.Y < -500)
{
s = "UP";
flag2 = true;
}
if (stickState.Y > 500)
{
s = "DOWN";
flag2 = true;
}
if (stickState.X < -500)
{
s = "LEFT";
flag = true;
}
if (stickState.X > 500)
{
s = "RIGHT";
flag = true;
}
}
// Button 0 or 2 combined with a vertical stick or POV gives paging or volume commands; in
// IsPovDirectionHeld, 302 is up and 303 is down.
if (buttonStates[0] && (stickState.Y > 500 || IsPovDirectionHeld(303, i)))
{
s = "PAGEDOWN";
flag2 = true;
}
if (buttonStates[0] && (stickState.Y < -500 || IsPovDirectionHeld(302, i)))
{
s = "PAGEUP";
flag2 = true;
}
if (buttonStates[1])
{
s = "ENTER";
}
if (buttonStates[2] && (stickState.Y > 500 || IsPovDirectionHeld(303, i)))
{
s = "VOLDOWN";
flag2 = true;
}
if (buttonStates[2] && (stickState.Y < -500 || IsPovDirectionHeld(302, i)))
{
s = "VOLUP";
flag2 = true;
}
if (buttonStates[3])
{
s = "BACK";
}
if (buttonStates[1] && buttonStates[0] && buttonStates[2])
{
s = "INFO";
}
// Buttons 4 and 5 give LEFT and RIGHT only when AppState.ClockMillisecond is 400. Otherwise they
// trigger the window activation and leave s unchanged.
if (ArrayUtil.UpperBound(buttonStates) >= 4 && buttonStates[4])
{
if (AppState.ClockMillisecond != 400)
{
AppState.IsRefreshRunning = true;
if (TextComparer.CompareStrings(NameSettings.DisplayName, "", false) == 0)
{
WindowHelper.Activate(ref AppState.Timeout);
}
}
else
{
s = "LEFT";
}
}
if (ArrayUtil.UpperBound(buttonStates) >= 5 && buttonStates[5])
{
if (AppState.ClockMillisecond != 400)
{
if (TextComparer.CompareStrings(NameSettings.DisplayName, "", false) == 0)
{
WindowHelper.Activate(ref AppState.Timeout);
}
}
else
{
s = "RIGHT";
}
}
// Button 6 switches AppState.Precision. When either window is found and Precision is neither 0 nor
// 6, it becomes 0 with restoring off; otherwise restoring turns on and Precision becomes 1.
if (ArrayUtil.UpperBound(buttonStates) >= 6 && AppState.ClockMillisecond != 400 && buttonStates[6])
{
if (((int)WindowHelper.FindWindow(AppState.Timeout) != 0 || (int)WindowHelper.FindWindow(InputBuffers.TargetWindowTitle) != 0) && AppState.Precision != 0 && AppState.Precision != 6)
{
AppState.Precision = 0;
InputBuffers.IsRestoring = false;
}
else
{
InputBuffers.IsRestoring = true;
if (AppState.Precision != 1)
{
AppState.Precision = 1;
}
}
}
if (buttonStates[2] && buttonStates[0])
{
s = "HOME";
}
if (AppState.IsNormalized || AppState.IsRefreshing)
{
if (buttonStates[0])
{
if (stickState.X > 500 || IsPovDirectionHeld(301, i))
{
s = "ALPHAPAGEDOWN";
flag = true;
}
}
if (buttonStates[0])
{
if (stickState.X < -500 || IsPovDirectionHeld(300, i))
{
s = "ALPHAPAGEUP";
flag = true;
}
}
}
// "1" is the fallback for button 0 alone and is checked after every other rule that uses button 0.
if (TextComparer.CompareStrings(s, "", false) == 0 && buttonStates[0])
{
s = "1";
}
if (buttonStates[1] && buttonStates[2])
{
s = "MENU";
}
if (buttonStates[1] && buttonStates[0] && buttonStates[2])
{
s = "INFO";
}
// In list or grid views, button 0 or 2 overrides everything with PREVLIST or NEXTLIST. For the
// listed ClockMillisecond values that becomes GLAUNCHBACK, or BACK when the value is 50.
if (ListMode.IsListView | ListMode.IsGridView)
{
if (buttonStates[0])
{
s = "PREVLIST";
}
else if (buttonStates[2])
{
s = "NEXTLIST";
}
if (TextComparer.CompareStrings(s, "PREVLIST", false) == 0 || TextComparer.CompareStrings(s, "NEXTLIST", false) == 0)
{
if (AppState.ClockMillisecond == 60 || AppState.ClockMillisecond == 7 || AppState.ClockMillisecond == 29 || AppState.ClockMillisecond == 1001 || AppState.ClockMillisecond == 1002 || AppState.ClockMillisecond == 1003 || AppState.ClockMillisecond == 1004)
{
s = "GLAUNCHBACK";
}
else if (AppState.ClockMillisecond == 50)
{
s = "BACK";
}
}
}
}
else
{
// The custom mapping path follows the same priority scheme, with each role's code list tested by
// IsAnyMappedPressed instead of fixed button indexes.
if (!AppState.IsForced)
{
if (IsAnyMappedPressed(InputSettings.Mapping.Left, i))
{
s = "LEFT";
flag = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Right, i))
{
s = "RIGHT";
flag = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Up, i))
{
s = "UP";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Down, i))
{
s = "DOWN";
flag2 = true;
}
}
else
{
if (IsAnyMappedPressed(InputSettings.Mapping.Up, i))
{
s = "UP";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Down, i))
{
s = "DOWN";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Left, i))
{
s = "LEFT";
flag = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Right, i))
{
s = "RIGHT";
flag = true;
}
}
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i) && IsAnyMappedPressed(InputSettings.Mapping.Down, i))
{
s = "PAGEDOWN";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i) && IsAnyMappedPressed(InputSettings.Mapping.Up, i))
{
s = "PAGEUP";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Select, i))
{
s = "ENTER";
}
if (IsAnyMappedPressed(InputSettings.Mapping.Alternate, i) && IsAnyMappedPressed(InputSettings.Mapping.Down, i))
{
s = "VOLDOWN";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Alternate, i) && IsAnyMappedPressed(InputSettings.Mapping.Up, i))
{
s = "VOLUP";
flag2 = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Back, i))
{
s = "BACK";
}
if (IsAnyMappedPressed(InputSettings.Mapping.PageLeft, i))
{
if (AppState.ClockMillisecond != 400)
{
AppState.IsRefreshRunning = true;
if (TextComparer.CompareStrings(NameSettings.DisplayName, "", false) == 0)
{
WindowHelper.Activate(ref AppState.Timeout);
}
}
else
{
s = "LEFT";
}
}
if (IsAnyMappedPressed(InputSettings.Mapping.PageRight, i))
{
if (AppState.ClockMillisecond != 400)
{
if (TextComparer.CompareStrings(NameSettings.DisplayName, "", false) == 0)
{
WindowHelper.Activate(ref AppState.Timeout);
}
}
else
{
s = "RIGHT";
}
}
if (IsAnyMappedPressed(InputSettings.Mapping.Toggle, i) && AppState.ClockMillisecond != 400 && IsAnyMappedPressed(InputSettings.Mapping.Toggle, i))
{
if (((int)WindowHelper.FindWindow(AppState.Timeout) != 0 || (int)WindowHelper.FindWindow(InputBuffers.TargetWindowTitle) != 0) && AppState.Precision != 0 && AppState.Precision != 6)
{
AppState.Precision = 0;
InputBuffers.IsRestoring = false;
}
else
{
InputBuffers.IsRestoring = true;
if (AppState.Precision != 1)
{
AppState.Precision = 1;
}
}
}
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i) && IsAnyMappedPressed(InputSettings.Mapping.Alternate, i))
{
s = "HOME";
}
if (AppState.IsNormalized || AppState.IsRefreshing)
{
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i) && IsAnyMappedPressed(InputSettings.Mapping.Right, i))
{
s = "ALPHAPAGEDOWN";
flag = true;
}
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i) && IsAnyMappedPressed(InputSettings.Mapping.Left, i))
{
s = "ALPHAPAGEUP";
flag = true;
}
}
if (TextComparer.CompareStrings(s, "", false) == 0 && IsAnyMappedPressed(InputSettings.Mapping.Modifier, i))
{
s = "1";
}
if (IsAnyMappedPressed(InputSettings.Mapping.Select, i) & IsAnyMappedPressed(InputSettings.Mapping.Alternate, i))
{
s = "MENU";
}
if (IsAnyMappedPressed(InputSettings.Mapping.Alternate, i) & IsAnyMappedPressed(InputSettings.Mapping.Select, i) & IsAnyMappedPressed(InputSettings.Mapping.Alternate, i))
{
s = "INFO";
}
if (ListMode.IsListView | ListMode.IsGridView)
{
if (IsAnyMappedPressed(InputSettings.Mapping.Modifier, i))
{
s = "PREVLIST";
}
else if (IsAnyMappedPressed(InputSettings.Mapping.Alternate, i))
{
s = "NEXTLIST";
}
if (TextComparer.CompareStrings(s, "PREVLIST", false) == 0 || TextComparer.CompareStrings(s, "NEXTLIST", false) == 0)
{
if (AppState.ClockMillisecond == 60 || AppState.ClockMillisecond == 7 || AppState.ClockMillisecond == 29 || AppState.ClockMillisecond == 1001 || AppState.ClockMillisecond == 1002 || AppState.ClockMillisecond == 1003 || AppState.ClockMillisecond == 1004 || AppState.LaunchState.IsActive)
{
s = "GLAUNCHBACK";
}
else if (AppState.ClockMillisecond == 50)
{
s = "BACK";
}
}
}
}
}
// flag3 records whether any command was derived before the list remapping and the diagonal filter,
// and it is what this call returns.
bool flag3 = false;
if (TextComparer.CompareStrings(s, "", false) != 0)
{
flag3 = true;
}
if (TextComparer.CompareStrings(s, "", false) != 0)
{
AppState.IsCheckingVersion = true;
}
found = false;
// List and grid views accept only a fixed set of commands. LEFT and RIGHT become page moves unless
// forced, BACK becomes GLAUNCHGOBACK unless ClockMillisecond is 50, and anything unlisted, such as
// VOLUP or MENU, is dropped.
if (ListMode.IsListView | ListMode.IsGridView)
{
switch (s)
{
case "LEFT":
if (!AppState.IsForced)
{
s = "PAGEUP";
}
break;
case "RIGHT":
if (!AppState.IsForced)
{
s = "PAGEDOWN";
}
break;
case "GLAUNCHBACK":
if (AppState.LaunchState.IsActive || AppState.ClockMillisecond == 50)
{
s = "BACK";
}
break;
case "BACK":
if (AppState.ClockMillisecond != 50)
{
s = "GLAUNCHGOBACK";
AppState.IsSkipped = true;
}
break;
case "NEXTLIST":
case "PREVLIST":
case "DOWN":
case "UP":
case "ENTER":
case "PAGEDOWN":
case "PAGEUP":
break;
default:
s = "";
break;
}
}
// When both a horizontal and a vertical check fired, s is cleared unless IsForced, whatever
// command s ended as.
if (flag2)
{
if (flag && !AppState.IsForced)
{
s = "";
}
}
if (TextComparer.CompareStrings(s, "", false) != 0)
{
found = true;
InputSettings.IsInputHeld = true;
}
// When nothing is derived but input was held, the repeat state and last command are cleared, so
// the next press counts as new.
if (!found & InputSettings.IsInputHeld)
{
InputSettings.IsRepeating = false;
InputSettings.LastCommand = "";
InputSettings.IsInputHeld = false;
return flag3;
}
if (!found)
{
return flag3;
}
AppState.Rank = 0;
// The same command again leaves RepeatCount running, and only a change resets it; AppState.Rank is
// reset in both cases.
if (TextComparer.CompareStrings(InputSettings.LastCommand, s, false) == 0)
{
return flag3;
}
InputSettings.LastCommand = s;
if (TextComparer.CompareStrings(InputSettings.LastCommand, "", false) != 0)
{
InputSettings.RepeatCount = 0;
InputSettings.IsRepeating = false;
}
return flag3;
}
return default(bool);
}

/// <summary>
/// Runs a full Initialize with initAll set.
/// </summary>
public bool Connect()
{
return Initialize(initAll: true);
}

/// <summary>
/// Builds the devices array, trying the device named in InputSettings.DeviceName first and then the
/// wrapper's own device search. The result is rejected when the array is null or empty, or when its
/// first entry has no Device and is not a Wiimote; devices then holds one empty entry and
/// lastDeviceCount is -1. On success each device is polled once.
/// </summary>
public bool Initialize(bool initAll)
{
hasGamepadDevice = false;
stateGeneration = 0;
InputSettings.LastButtons = "";
InputSettings.LastCommand = "";
guideHoldStart = 0;
// With LauncherUtils.IsCacheFlagA set, the saved state is reset but devices is left as it was.
if (LauncherUtils.IsCacheFlagA)
{
return false;
}
try
{
// A one-entry placeholder gives Joystick.Create a non-null array to fill by reference.
devices = new Joystick.JoystickDevice[1]
{
default(Joystick.JoystickDevice)
};
if (AppState.IsEnabledDefault && TextComparer.CompareStrings(InputSettings.DeviceName, "", false) != 0)
{
DebugLog.Write("Looking for Device: " + InputSettings.DeviceName);
}
bool flag = false;
if (TextComparer.CompareStrings(InputSettings.DeviceName, "", false) != 0)
{
try
{
if (Joystick.Create(ref devices, InputSettings.DeviceName, AppState.MainForm, true))
{
flag = true;
if (AppState.IsEnabledDefault)
{
DebugLog.Write("Device Created");
}
}
}
catch
{
DebugLog.Write("Error Creating Device  " + InputSettings.DeviceName);
}
if (AppState.IsEnabledDefault && !flag)
{
DebugLog.Write(InputSettings.DeviceName + " Not attached. Trying First Device");
}
}
// The fallback search runs only when the named device was not created.
if (!flag && Joystick.Create(ref devices, AppState.MainForm, true, initAll))
{
if (initAll)
{
hasXboxDevice = false;
}
if (devices != null)
{
int num = ArrayUtil.UpperBound(devices);
for (int i = 0; i <= num; i++)
{
if (AppState.IsEnabledDefault)
{
try
{
DebugLog.Write("Using Device " + devices[i].Name);
flag = true;
}
catch
{
}
}
if (devices[i].IsWiimote)
{
hasGamepadDevice = true;
hasXboxDevice = true;
hasXboxDeviceSeen = true;
}
}
}
}
bool flag2 = false;
if (devices == null)
{
flag2 = true;
}
else if (ArrayUtil.UpperBound(devices) < 0)
{
flag2 = true;
}
else
{
try
{
// Only the first entry is checked, and a Wiimote entry may have no Device.
if (devices[0].Device == null && !devices[0].IsWiimote)
{
flag2 = true;
}
}
catch
{
}
}
if (flag2)
{
devices = new Joystick.JoystickDevice[1]
{
new Joystick.JoystickDevice
{
Device = null
}
};
lastDeviceCount = -1;
if (AppState.IsEnabledDefault)
{
DebugLog.Write("Unable to create a joystick device");
}
return false;
}
try
{
// Recording the count here keeps the device-change checks in the input methods from firing for the
// devices just created.
lastDeviceCount = Joystick.GetDeviceCount() - 1;
}
catch
{
}
int num2 = ArrayUtil.UpperBound(devices);
AppState.BatchIndex = 0;
while (AppState.BatchIndex <= num2)
{
IsDeviceButtonDown(AppState.BatchIndex, true);
AppState.BatchIndex++;
}
return true;
}
catch (Exception ex2)
{
// Any other failure turns joystick input off until a recount reconnects successfully.
DebugLog.Write(ex2.Message + ArrayUtil.NewLine + ex2.StackTrace);
InputSettings.IsEnabled = false;
}
return false;
}

/// <summary>
/// Releases the current devices, clears their handles, and resets devices to one empty entry along
/// with the saved command state. With initAll true it stops there and returns false; otherwise it
/// returns the result of Connect, so the default form is a full reinitialization.
/// </summary>
public bool Reconnect(bool initAll = false)
{
InputSettings.LastButtons = "";
InputSettings.LastCommand = "";
try
{
if (devices != null)
{
Joystick.Release(ref devices);
}
}
catch
{
}
try
{
if (devices != null)
{
int num = ArrayUtil.UpperBound(devices);
for (int i = 0; i <= num; i++)
{
try
{
if (devices[i].Handle == null)
{
continue;
}
try
{
devices[i].Handle = null;
}
catch
{
}
}
catch
{
}
}
}
}
catch
{
}
devices = new Joystick.JoystickDevice[1];
try
{
devices[0] = default(Joystick.JoystickDevice);
}
catch
{
}
stateGeneration = 0;
InputSettings.LastButtons = "";
InputSettings.LastCommand = "";
guideHoldStart = 0;
if (initAll)
{
return false;
}
try
{
bool result = Connect();
return result;
}
catch
{
}
return default(bool);
}

/// <summary>
/// Polls one device and returns its state. It returns the default state when the array is missing,
/// the index is past its end, the entry has no Device, or the poll fails or throws, and unlike
/// IsDeviceButtonDown it leaves stickState alone.
/// </summary>
public Joystick.JoystickState GetStick(int index)
{
if (devices == null)
{
return default(Joystick.JoystickState);
}
if (index > ArrayUtil.UpperBound(devices))
{
return default(Joystick.JoystickState);
}
if (devices[index].Device == null)
{
return default(Joystick.JoystickState);
}
try
{
if (Joystick.Poll(ref devices[index]))
{
return devices[index].State;
}
}
catch
{
return default(Joystick.JoystickState);
}
return default(Joystick.JoystickState);
}

/// <summary>
/// Returns whether the device at index polled successfully; on success its state is copied into
/// stickState, which callers read next. An entry with no Device gets past the guards only if it is
/// a Wiimote.
/// </summary>
public bool IsDeviceButtonDown(int index, bool repeat = false)
{
if (devices == null)
{
return false;
}
if (index > ArrayUtil.UpperBound(devices))
{
return false;
}
if (index < 0)
{
return false;
}
if (devices[index].Device == null & !devices[index].IsWiimote)
{
return false;
}
try
{
if (devices != null)
{
// While no Wiimote flag has ever been set, the first call starts a six-second timer. Example: a
// first call at tick 1000 stores 1000, and a call at 7100 sees 6100, which is over 6000, so it
// probes.
if (!(hasGamepadDevice | hasXboxDevice | hasXboxDeviceSeen) && lastWiimoteCheck == 0)
{
lastWiimoteCheck = AppState.MainForm.GetTickCount();
}
if (!(hasGamepadDevice | hasXboxDevice | hasXboxDeviceSeen) && AppState.MainForm.GetTickCount() - lastWiimoteCheck > 6000)
{
lastWiimoteCheck = AppState.MainForm.GetTickCount();
bool flag = false;
try
{
int num = ArrayUtil.UpperBound(devices);
for (int i = 0; i <= num; i++)
{
if (devices[i].IsWiimote)
{
flag = true;
break;
}
}
}
catch
{
}
// When no listed device is a Wiimote but WiimoteManager reports one connected, the devices are
// rebuilt and this poll reports false.
if (!flag)
{
WiimoteManager.HasKnownWiimote();
if (WiimoteManager.HasConnectedWiimote())
{
Reconnect();
return false;
}
}
}
if (Joystick.Poll(ref devices[index]))
{
stickState = default(Joystick.JoystickState);
stickState = default(Joystick.JoystickState);
stickState = devices[index].State;
return true;
}
}
}
catch
{
}
return false;
}

/// <summary>
/// True if any code in the |-separated list is active in the current stickState and buttonStates:
/// 300 to 303 are POV left, right, up and down, 200 to 203 stick left, right, up and down past
/// ±500, and other numbers are button indexes. Example: "1|202" is true when button 1 is down or Y
/// is below -500. Each entry goes through int.Parse, so a non-numeric entry throws.
/// </summary>
public bool IsAnyMappedPressed(string btns, int playerx)
{
string[] array = ArrayUtil.Split(btns, "|");
foreach (string text in array)
{
int num = int.Parse(text);
if (stickState.Povs != null)
{
int num2 = ArrayUtil.UpperBound(stickState.Povs);
for (int j = 0; j <= num2; j++)
{
int num3 = stickState.Povs[j];
if (num3 < 0)
{
continue;
}
switch (num)
{
case 302:
if (IsPovUp(num3))
{
return true;
}
break;
case 301:
if (IsPovRight(num3))
{
return true;
}
break;
case 303:
if (IsPovDown(num3))
{
return true;
}
break;
case 300:
if (IsPovLeft(num3))
{
return true;
}
break;
}
}
}
switch (num)
{
case 200:
if (stickState.X < -500)
{
return true;
}
break;
case 201:
if (stickState.X > 500)
{
return true;
}
break;
case 202:
if (stickState.Y < -500)
{
return true;
}
break;
case 203:
if (stickState.Y > 500)
{
return true;
}
break;
default:
// A null buttonStates ends the search with false, even when later codes might match.
if (buttonStates == null)
{
return false;
}
if (num >= 0 && num <= ArrayUtil.UpperBound(buttonStates) && buttonStates[num])
{
return true;
}
break;
}
}
return false;
}

/// <summary>
/// The all-of counterpart of IsAnyMappedPressed: every code must be active. "-1" marks an unbound
/// setting and gives false, and so does a button code outside the array. Example: "0|201" needs
/// button 0 down and X above 500.
/// </summary>
public bool AreAllCodesHeld(string btns, int playerx)
{
if (TextComparer.CompareStrings(btns, "-1", false) == 0)
{
return false;
}
string[] array = ArrayUtil.Split(btns, "|");
foreach (string text in array)
{
int num = int.Parse(text);
switch (num)
{
case 300:
if (!IsPovDirectionHeld(300, playerx))
{
return false;
}
break;
case 301:
if (!IsPovDirectionHeld(301, playerx))
{
return false;
}
break;
case 302:
if (!IsPovDirectionHeld(302, playerx))
{
return false;
}
break;
case 303:
if (!IsPovDirectionHeld(303, playerx))
{
return false;
}
break;
case 200:
if (stickState.X >= -500)
{
return false;
}
break;
case 201:
if (stickState.X <= 500)
{
return false;
}
break;
case 202:
if (stickState.Y >= -500)
{
return false;
}
break;
case 203:
if (stickState.Y <= 500)
{
return false;
}
break;
default:
if (buttonStates == null)
{
return false;
}
if (num >= 0 && num <= ArrayUtil.UpperBound(buttonStates))
{
if (!buttonStates[num])
{
return false;
}
break;
}
return false;
}
}
return true;
}

/// <summary>
/// Tests the same code list against currentPad and is true only when every listed code reads 0. POV
/// codes 300 to 303 give false, 200 to 203 map to the DPad, 0 to 9 map to A, B, X, Y, the
/// shoulders, Back, Start and the stick buttons, and any other code is passed over.
/// </summary>
public bool AreNoPadCodesHeld(string btns, int playerx)
{
if (TextComparer.CompareStrings(btns, "-1", false) == 0)
{
return false;
}
string[] array = ArrayUtil.Split(btns, "|");
foreach (string text in array)
{
int num = int.Parse(text);
switch (num)
{
case 300:
return false;
case 301:
return false;
case 302:
return false;
case 303:
return false;
case 200:
{
StickState dpad = currentPad.DPad();
if (dpad.Left() != 0)
{
return false;
}
break;
}
case 201:
{
StickState dpad = currentPad.DPad();
if (dpad.Right() != 0)
{
return false;
}
break;
}
case 202:
{
StickState dpad = currentPad.DPad();
if (dpad.Up() != 0)
{
return false;
}
break;
}
case 203:
{
StickState dpad = currentPad.DPad();
if (dpad.Down() != 0)
{
return false;
}
break;
}
default:
if (num == 0 & currentPad.Buttons().A() != 0)
{
return false;
}
if (num == 1 & currentPad.Buttons().B() != 0)
{
return false;
}
if (num == 2 & currentPad.Buttons().X() != 0)
{
return false;
}
if (num == 3 & currentPad.Buttons().Y() != 0)
{
return false;
}
if (num == 4 & currentPad.Buttons().LeftShoulder() != 0)
{
return false;
}
if (num == 5 & currentPad.Buttons().RightShoulder() != 0)
{
return false;
}
if (num == 6 & currentPad.Buttons().Back() != 0)
{
return false;
}
if (num == 7 & currentPad.Buttons().Start() != 0)
{
return false;
}
if (num == 8 & currentPad.Buttons().LeftStick() != 0)
{
return false;
}
if (num == 9 & currentPad.Buttons().RightStick() != 0)
{
return false;
}
break;
}
}
return true;
}

/// <summary>
/// True when any non-negative POV entry in stickState lies in the direction given by hand, where
/// 300 is left, 301 right, 302 up and 303 down; any other hand value never matches.
/// </summary>
public bool IsPovDirectionHeld(int hand, int playerx)
{
if (stickState.Povs != null)
{
int num = ArrayUtil.UpperBound(stickState.Povs);
for (int i = 0; i <= num; i++)
{
int num2 = stickState.Povs[i];
if (num2 < 0)
{
continue;
}
int num3 = hand;
switch (num3)
{
case 300:
if (IsPovLeft(num2))
{
return true;
}
break;
case 301:
if (IsPovRight(num2))
{
return true;
}
break;
case 302:
if (IsPovUp(num2))
{
return true;
}
break;
case 303:
if (IsPovDown(num2))
{
return true;
}
break;
}
}
}
return false;
}

/// <summary>
/// The four POV tests split values into bands 9000 wide with exclusive bounds: up around 0, right
/// around 9000, down around 18000 and left around 27000. So 18000 is down and 9000 is right, while
/// the band edges 4500, 13500 and 22500 match no direction.
/// </summary>
public bool IsPovDown(int pov)
{
if (pov > 13500 & pov < 22500)
{
return true;
}
return false;
}

public bool IsPovUp(int pov)
{
// -1 needs its own test here because it is below 4500; the other three bands already exclude
// negative values. 31500 counts as up.
if (pov == -1)
{
return false;
}
if (pov < 4500 || pov >= 31500)
{
return true;
}
return false;
}

public bool IsPovLeft(int pov)
{
if (pov > 22500 & pov < 31500)
{
return true;
}
return false;
}

public bool IsPovRight(int pov)
{
if (pov < 13500 & pov > 4500)
{
return true;
}
return false;
}
}
