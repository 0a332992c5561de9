/*
 * Declares one callback type that hands a byte array to subscribers.
 */
using System.Data.Odbc;
using System.IO.Compression;
using System.Windows.Forms;

public delegate void DataReceivedHandler(byte[] data);
