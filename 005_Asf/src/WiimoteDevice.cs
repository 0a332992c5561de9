/*
 * Represents one connected controller. It builds output reports and hands them to WiimoteManager's
 * write queue. ProcessReport reads one input report at a time and routes its bytes, by report ID,
 * to the button, accelerometer, IR, status and extension decoders this object owns. Status reports
 * drive extension detection, which initializes the extension through memory writes and reads its
 * six-byte ID through the single pending memory read that later report-33 replies fill. Callers
 * pick a mode with SetReportMode and then call ProcessReport repeatedly; the stored mode is
 * re-sent after each unrequested status report.
 */
using System;
using Microsoft.VisualBasic;
using System.Data;
using System.Text;
using System.Windows.Forms;

public sealed class WiimoteDevice
{

    /// <summary>
    /// When true, SendReport sets the lowest bit of the first payload byte of every outgoing
    /// report.
    /// </summary>
    public bool RumbleEnabled = false;
    private AccelerometerState accelerometer;
    /// <summary>
    /// Decoder for attached extension data; it is null when no supported extension is known, and
    /// extension bytes are then dropped.
    /// </summary>
    private PacketDecoder extension;
    private ButtonState buttons;
    private IrState ir;
    private StatusPacketDecoder status;
    public nint Handle;
    /// <summary>
    /// View over the extension bytes of the last processed report, or null when that report had
    /// none.
    /// </summary>
    private ArrayView<byte> lastReport;
    private string devicePath;
    private wiimote.WiimoteType wiimoteType;
    /// <summary>
    /// The single outstanding memory read; while it is non-null, StartMemoryRead refuses new reads.
    /// Report 33 replies are added to it.
    /// </summary>
    public ReadRequest PendingRead;
    /// <summary>
    /// Mode last chosen by SetReportMode, re-sent after unrequested status reports; ProcessReport
    /// decodes mode 48 as button bytes only.
    /// </summary>
    private int reportMode;
    /// <summary>
    /// Set by RequestStatus so that the next status report does not re-send the report mode.
    /// </summary>
    private bool statusRequested;
    /// <summary>
    /// Code chosen by HandleExtensionId, 0 when nothing is recognized; code 5 also suppresses
    /// re-initialization when the status flag rises.
    /// </summary>
    private int extensionId;
    /// <summary>
    /// First half of a report-62/63 pair; it is replaced by the 21-byte body of report 62 until a
    /// report 63 consumes it.
    /// </summary>
    private byte[] savedReport;
    /// <summary>
    /// True between a report 62 and its matching 63; it is cleared by SetReportMode and by report
    /// 63.
    /// </summary>
    private bool hasSavedReport;
    private bool motionPlusActive;

    // This function returns the accelerometer state
    public AccelerometerState GetAccelerometer()
    {
        return accelerometer;
    }

    // This function returns the buttons state
    public ButtonState GetButtons()
    {
        return buttons;
    }

    // This function returns the IR state
    public IrState GetIr()
    {
        return ir;
    }

    // This function returns the status state
    public StatusPacketDecoder GetStatus()
    {
        return status;
    }

    // This function returns the device handle
    public nint GetHandle()
    {
        return Handle;
    }

    // This function returns the device path
    public string GetDeviceName()
    {
        return devicePath;
    }

    // This function returns the controller type
    public wiimote.WiimoteType GetWiimoteType()
    {
        return wiimoteType;
    }

    public int GetExtensionId()
    {
        return extensionId;
    }
    /// <summary>
    /// Each decoder is created with this device, and no extension decoder exists until
    /// HandleExtensionId recognizes one.
    /// </summary>
    public WiimoteDevice(nint gpath, string spath, wiimote.WiimoteType gtype)
    {
        RumbleEnabled = false;
        Handle = IntPtr.Zero;
        lastReport = null;
        PendingRead = null;
        reportMode = 48;
        statusRequested = false;
        extensionId = 0;
        savedReport = new byte[18];
        hasSavedReport = false;
        motionPlusActive = false;
        Handle = gpath;
        devicePath = spath;
        wiimoteType = gtype;
        accelerometer = new AccelerometerState(this);
        buttons = new ButtonState(this);
        ir = new IrState(this);
        status = new StatusPacketDecoder(this);
        extension = null;
    }

    /// <summary>
    /// Callback for the six-byte extension ID read; any other length is ignored, which keeps the
    /// previous code and decoder.
    /// </summary>
    private void HandleExtensionId(byte[] id)
    {
        // Checks the Length of data
        if (id.Length == 6)
        {
            var lastEight = new byte[8];

            // Reverses the six ID bytes into the low end of an eight-byte buffer so that, on a
            // little-endian host, ToInt64 reads them as one big-endian number; ID {0,0,0,0,0,1}
            // gives 1.
            for (int i = 5; i >= 0; i += -1)
            {
                lastEight[i] = id[5 - i];
            }

            long data = System.BitConverter.ToInt64(lastEight, 0);
            // OR-ing the mask first means bits set in the mask are ignored in the comparison, so
            // more than one ID can map to code 5.
            if ((data | 280375465148160L) == 280378218708741L)
            {
                extensionId = 5;
                // An existing decoder of the same type is kept rather than replaced, so its state
                // survives a repeated identification.
                if (extension is null || !extension.GetType().Equals(typeof(MotionPacketDecoder)))
                {
                    extension = new MotionPacketDecoder(this);
                }
            }
            else
            {
                // Codes 6, 7 and 3 are recorded without a decoder, so their extension bytes are
                // not decoded.
                if (data == 2753561861L)
                {
                    extensionId = 6;
                    extension = null;
                }
                else if (data == 2753562373L)
                {
                    extensionId = 7;
                    extension = null;
                }
                else if (data == 1102265188609L)
                {
                    extensionId = 3;
                    extension = null;
                }
                else if (data == 2753560576L || data == 280378218643456L)
                {
                    extensionId = 1;
                    if (extension is null || !extension.GetType().Equals(typeof(NunchukExtension)))
                    {
                        extension = new NunchukExtension(this);
                    }
                }
                else if (data == 2753560833L)
                {
                    extensionId = 2;
                    if (extension is null || !extension.GetType().Equals(typeof(InputPacketDecoder)))
                    {
                        extension = new InputPacketDecoder(this);
                    }
                }
                else if (data == 2753560864L)
                {
                    extensionId = 4;
                    // This ID also switches the controller type, which stops ProcessReport from
                    // re-running extension detection on later status flag changes.
                    wiimoteType = wiimote.WiimoteType.PROCONTROLLER; // this is a pro controller 
                    if (extension is null || !extension.GetType().Equals(typeof(ProControllerExtension)))
                    {
                        extension = new ProControllerExtension(this);
                    }
                }
                else if (data == 2753560835L)
                {
                    extensionId = 8;
                    if (extension is null || !extension.GetType().Equals(typeof(GuitarExtension)))
                    {
                        extension = new GuitarExtension(this);
                    }
                }
                else // no extension or unknown
                {
                    // Unknown IDs drop the decoder, so extension bytes in later reports are
                    // ignored.
                    extensionId = 0;
                    extension = null;
                }
            }
        }
    }

    private bool RequestExtensionId()
    {
        // Queues a six-byte read from address space 4 with HandleExtensionId as its handler; it is
        // refused while another read is pending.
        return StartMemoryRead(4, 10748154, 6, new DataReceivedHandler(HandleExtensionId)) > 0;
    }

    private bool InitializeExtension()
    {
        // Two memory writes in order; the second is queued only if the first was accepted.
        return WriteMemory(4, 10748144, new byte[] { 85 }) >= 0 && WriteMemory(4, 10748155, new byte[1]) >= 0;
    }

    /// <summary>
    /// Builds the output report as the report ID followed by the payload. Data must hold at least
    /// one byte when RumbleEnabled is set, since the rumble bit goes into the first payload byte.
    /// Returns QueueWrite's result: 0 when queued, -2 for a zero handle.
    /// </summary>
    public int SendReport(int reportId, byte[] data) // applies the report id and sends the output report
    {
        byte[] newdata = new byte[data.Length + 1];
        newdata[0] = (byte)reportId;
        for (int i = data.Length - 1; i >= 0; i += -1)
        {
            newdata[i + 1] = data[i];
        }

        if (RumbleEnabled)
        {
            newdata[1] = (byte)(newdata[1] | 1); // sets the rumble bit
        }

        return WiimoteManager.QueueWrite(GetHandle(), newdata);
    }

    public int SetReportMode(int mode) // Sets the reporting mode of a wiimote
    {
        if (mode == 32 || mode == 33 || mode == 34) // these report types cant be set manually
        {
            return -2;
        }
        else
        {
            // The mode is stored before sending so that status handling can restore it, and a
            // half-received report-62 pair is discarded. Payload byte 0 carries only the rumble
            // bit and byte 1 carries the mode.
            this.reportMode = mode;
            this.hasSavedReport = false;
            return this.SendReport(18, new byte[] { 0, (byte)(mode) });
        }
    }

    public int RequestStatus()
    {
        // Signal that a status report was requested
        statusRequested = true;
        // Report 21 with one zero byte, which still carries the rumble bit; the flag set above is
        // consumed by the next report 32.
        return this.SendReport(21, new byte[1]);
    }

    public int StartMemoryRead(int space, int offset, int size, DataReceivedHandler handler)
    {
        if (PendingRead is not null)
        {
            return -2; // Only one read request can be outstanding
        }
        else
        {
            // The request is recorded before the read is sent so that replies arriving in report
            // 33 have a target.
            PendingRead = new ReadRequest(offset, size, handler);
            // Applies the address space of the read 
            byte ireg = (byte)space;
            // Applies the Offset of the read
            byte[] sreg = IntToBigEndianBytes(offset, 3);
            // Applies the Length for the read variable
            byte[] nreg = IntToBigEndianBytes(size, 2);
            // The six-byte payload is the space, then the offset as three big-endian bytes, then
            // the size as two.
            byte[] breg = new byte[] { ireg, sreg[0], sreg[1], sreg[2], nreg[0], nreg[1] };
            return this.SendReport(23, breg);
        }
    }

    public int WriteMemory(int space, int offset, byte[] data)
    {
        if (data.Length > 16) // writes max of 16 bytes
        {
            return -2;
        }
        else
        {
            // Setting Register case
            byte ireg = (byte)space;
            byte[] sreg = IntToBigEndianBytes(offset, 3);
            // Payload layout: space, three big-endian offset bytes, data length, then up to 16
            // data bytes, with the rest of the 21 bytes left zero. Writing one byte b puts 1 at
            // index 4 and b at index 5.
            var rdarray = new byte[21];
            rdarray[0] = ireg;
            for (int index = 2; index >= 0; index += -1)
            {
                rdarray[index + 1] = sreg[index];
            }

            rdarray[4] = (byte)(data.Length);
            for (int index = data.Length - 1; index >= 0; index += -1)
            {
                rdarray[index + 5] = data[index];
            }

            return this.SendReport(22, rdarray);
        }
    }

    /// <summary>
    /// Reads at most one input report without blocking and returns the read result, so callers loop
    /// while it is positive; 0 or less means nothing was read and no state changed. idata[0] is the
    /// report ID and rdata is the body that follows, with its length fixed by GetReportLength;
    /// unknown IDs give an empty body and no decoding.
    /// </summary>
    public int ProcessReport()
    {
        var idata = new byte[22];
        int retVal = WiimoteManager.WriteReport(GetHandle(), idata);
        if (retVal <= 0)
        {
            return retVal;
        }
        else
        {
            var rdata = new byte[GetReportLength(idata[0])];
            for (int i = rdata.Length - 1; i >= 0; i += -1)
            {
                rdata[i] = idata[i + 1];
            }

            byte[] breg = null; // Default is nothing so the object is released to save memory
            int retVal0 = idata[0];
            switch (retVal0)
            {
                case 32:
                    {
                        // Report 32 carries the two button bytes, then status bytes at body
                        // offsets 2 and 5, which the status decoder receives as a pair.
                        byte[] sreg = new byte[] { rdata[0], rdata[1] };
                        byte xreg = rdata[2];
                        byte yreg = rdata[5];
                        this.GetButtons().Decode(sreg);
                        // Saves the value
                        bool old = this.GetStatus().IsFlag1();
                        // Saves the Values
                        byte[] yvreg = new byte[] { xreg, yreg };
                        this.GetStatus().Decode(yvreg);
                        // A requested status report only clears the flag; any other status report
                        // makes the device re-send the stored mode.
                        if (statusRequested)
                        {
                            statusRequested = false;
                        }
                        else
                        {
                            // restores the reporting mode
                            this.SetReportMode(reportMode);
                        }

                        // Extension detection runs only when status flag 1 changes and the
                        // controller is not a pro controller. A rise triggers initialization and
                        // an ID read unless code 5 is already set. A fall resets the code to 0
                        // when motionPlusActive is false, while the decoder object is kept.
                        if (GetStatus().IsFlag1() != old && GetWiimoteType() != wiimote.WiimoteType.PROCONTROLLER)
                        {
                            if (this.GetStatus().IsFlag1())
                            {
                                if (GetExtensionId() != 5)
                                {
                                    InitializeExtension();
                                    RequestExtensionId();
                                }
                                else
                                {
                                    motionPlusActive = false;
                                }
                            }
                            else if (!motionPlusActive)
                            {
                                this.extensionId = 0;
                            }
                        }

                        break;
                    }

                case 33:
                    {
                        byte[] bi_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(bi_sreg);
                        if (this.PendingRead is null) // Only handle the data if someone was listening
                        {
                            return retVal;
                        }
                        else
                        {
                            byte bol = (byte)((byte)(rdata[2] >> 4) + 1); // top 4 bits hold the number of bytes minus one
                            if ((byte)(rdata[2] & 15) == 7) // bottom 4 bits hold the error code
                            {
                                // Error code 7 drops the whole request without passing on this
                                // reply's bytes, so a new read may start.
                                this.PendingRead = null;
                                return retVal;
                            }
                            else
                            {
                                // Copies bol bytes starting at body offset 5; for example,
                                // rdata[2]=80 gives bol 6 and error nibble 0, so bytes 5 to 10 are
                                // appended.
                                var readData = new byte[(bol - 1) + 1];
                                for (int index = bol - 1; index >= 0; index += -1)
                                {
                                    readData[index] = rdata[index + 5];
                                }

                                this.PendingRead.AddData(readData);
                                // The request is cleared once its address reaches offset plus
                                // size, which lets the next StartMemoryRead proceed.
                                if (this.PendingRead.GetAddress() >= this.PendingRead.GetOffset() + this.PendingRead.GetSize())
                                {
                                    this.PendingRead = null;
                                }
                            }
                        }

                        break;
                    }

                case 34:
                    {
                        byte[] d_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(d_sreg);
                        break;
                    }

                case 48:
                    {
                        byte[] e_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(e_sreg);
                        break;
                    }

                case 49:
                    {
                        byte[] dg_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(dg_sreg);
                        // The five accelerometer bytes include both button bytes, whose bits 5 and
                        // 6 supply the low accelerometer bits.
                        byte[] accreg = new byte[] { rdata[0], rdata[1], rdata[2], rdata[3], rdata[4] };
                        this.GetAccelerometer().Decode(accreg);
                        break;
                    }

                case 50:
                    {
                        byte[] f_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(f_sreg);
                        // Casts the Output
                        breg = new byte[8];
                        // Body bytes 2 to 9 are the eight extension bytes; they are dropped if no
                        // decoder is set.
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index + 2];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 51:
                    {
                        byte[] g_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(g_sreg);
                        byte[] hacchreg = new byte[] { rdata[0], rdata[1], rdata[2], rdata[3], rdata[4] };
                        this.GetAccelerometer().Decode(hacchreg);
                        // Twelve IR bytes follow the accelerometer block at body offsets 5 to 16.
                        byte[] g_preg = new byte[12];
                        for (int preg = 11; preg >= 0; preg += -1)
                        {
                            g_preg[preg] = rdata[preg + 5];
                        }

                        this.GetIr().Decode(g_preg);
                        break;
                    }

                case 52:
                    {
                        byte[] h_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(h_sreg);
                        // Nineteen extension bytes at offsets 2 to 20 fill the rest of the body.
                        breg = new byte[19];
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index + 2];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 53:
                    {
                        byte[] gp_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(gp_sreg);
                        byte[] hachgpreg = new byte[] { rdata[0], rdata[1], rdata[2], rdata[3], rdata[4] };
                        this.GetAccelerometer().Decode(hachgpreg);
                        // After the accelerometer block, offsets 5 to 20 give sixteen extension
                        // bytes.
                        breg = new byte[16];
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index + 5];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 54:
                    {
                        byte[] i_sreg = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(i_sreg);
                        // Ten IR bytes sit at offsets 2 to 11, then nine extension bytes at 12 to
                        // 20.
                        byte[] ireg = new byte[10];
                        for (int preg = 9; preg >= 0; preg += -1)
                        {
                            ireg[preg] = rdata[preg + 2];
                        }

                        this.GetIr().Decode(ireg);
                        breg = new byte[9];
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index + 12];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 55:
                    {
                        byte[] i_sregp = new byte[] { rdata[0], rdata[1] };
                        this.GetButtons().Decode(i_sregp);
                        byte[] hachipreg = new byte[] { rdata[0], rdata[1], rdata[2], rdata[3], rdata[4] };
                        this.GetAccelerometer().Decode(hachipreg);
                        // Offsets 5 to 14 hold ten IR bytes and offsets 15 to 20 hold six
                        // extension bytes.
                        byte[] g_child = new byte[10];
                        for (int preg = 9; preg >= 0; preg += -1)
                        {
                            g_child[preg] = rdata[preg + 5];
                        }

                        this.GetIr().Decode(g_child);
                        breg = new byte[6];
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index + 15];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 61:
                    {
                        // The whole 21-byte body goes to the extension decoder, and no button
                        // bytes are decoded.
                        breg = new byte[21];
                        for (int index = breg.Length - 1; index >= 0; index += -1)
                        {
                            breg[index] = rdata[index];
                        }

                        if (extension is not null)
                        {
                            extension.Decode(breg);
                        }

                        break;
                    }

                case 62:
                    {
                        // Only the first report 62 after a reset is kept; further ones are ignored
                        // until a report 63 pairs with it.
                        if (hasSavedReport == false)
                        {
                            hasSavedReport = true;
                            savedReport = rdata; // Save this data
                        }

                        break;
                    }

                case 63:
                    {
                        // A report 63 without a saved 62 is discarded. With one, IR gets body
                        // bytes 3 to 20 of each half and the accelerometer gets both full bodies;
                        // both halves are 21 bytes, the length AccelerometerState.DecodePair
                        // requires.
                        if (hasSavedReport == true)
                        {
                            hasSavedReport = false;
                            byte[] gp_sreg = new byte[] { rdata[0], rdata[1] };
                            this.GetButtons().Decode(gp_sreg);
                            var p1data = new byte[18];
                            var p2data = new byte[18];
                            for (int index = 17; index >= 0; index += -1)
                            {
                                p1data[index] = savedReport[index + 3];
                                p2data[index] = rdata[index + 3];
                            }

                            this.GetIr().DecodePair(p1data, p2data);
                            this.GetAccelerometer().DecodePair(savedReport, rdata);
                        }

                        break;
                    }

                // Report IDs 56 to 60 have length 0 in GetReportLength, so they are read but not
                // decoded.
                case 56:
                    {
                        break;
                    }

                case 57:
                    {
                        break;
                    }

                case 58:
                    {
                        break;
                    }

                case 59:
                    {
                        break;
                    }

                case 60:
                    {
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            // lastReport tracks only the extension bytes of this report, so reports without them
            // clear it.
            if (breg is null)
            {
                // Object releases the reference
                this.lastReport = null;
            }
            else
            {
                // Copies the object
                this.lastReport = new ArrayView<byte>(breg);
            }

            return retVal;
        }
    }

    // Handles how many bytes to loop for in data acquisition request of whatever report it is
    public static int GetReportLength(int reportId)
    {
        // Body length after the report ID byte. Every listed length is at most 21, so the copy
        // from the 22-byte read buffer stays in bounds; any other ID returns 0.
        int length;
        int c = reportId;
        switch (c)
        {
            case 32:
                {
                    length = 6;
                    break;
                }
            case 33:
                {
                    length = 21;
                    break;
                }
            case 34:
                {
                    length = 4;
                    break;
                }
            case 48:
                {
                    length = 2;
                    break;
                }
            case 49:
                {
                    length = 5;
                    break;
                }
            case 50:
                {
                    length = 10;
                    break;
                }
            case 51:
                {
                    length = 17;
                    break;
                }
            case 52:
                {
                    length = 21;
                    break;
                }
            case 53:
                {
                    length = 21;
                    break;
                }
            case 54:
                {
                    length = 21;
                    break;
                }
            case 55:
                {
                    length = 21;
                    break;
                }
            case 61:
                {
                    length = 21;
                    break;
                }
            case 62:
                {
                    length = 21;
                    break;
                }
            case 63:
                {
                    length = 21;
                    break;
                }

            default:
                {
                    length = 0;
                    break;
                }
        }

        return length;
    }

    // Used for converting integer values to bytes for the write function
    public static byte[] IntToBigEndianBytes(int value, int count)
    {
        // On a little-endian host, GetBytes puts the low byte first, Resize keeps the low count
        // bytes and Reverse orders them big-endian; 258 with count 2 goes from {2,1,0,0} to {2,1}
        // to {1,2}.
        byte[] bytes = System.BitConverter.GetBytes(value);
        Array.Resize(ref bytes, count);
        if (System.BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }

        return bytes;
    }
}
