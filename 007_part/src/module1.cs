internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address for the field's whole lifetime. A
	/// pointer to it can then be handed to native code and stays valid, instead of holding only
	/// while a fixed statement pins it. The same holds for every field below that carries the
	/// attribute. This one is a plain 32-bit signed int.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int InitCounter;
	/// <summary>
	/// Typed as the State member nested in i.Progress. Because its address is fixed, a pointer
	/// taken to it once can be stored and used later without re-pinning.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static i.Progress.State NativeInitState;
	/// <summary>
	/// A bool at a fixed address. The CLR stores a bool in one byte, so native code writing through
	/// this field's address must write exactly one byte, not a four-byte BOOL.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool InitFlag;
	/// <summary>
	/// A second slot of the same State type as NativeInitState. Each such field is a separate fixed
	/// location, so writing one never changes the others.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static i.Progress.State VtablesState;
	/// <summary>
	/// An int counter separate from InitCounter. As a signed 32-bit value it wraps from
	/// int.MaxValue to int.MinValue when incremented in unchecked code.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int ProcessCounter;
	/// <summary>
	/// Another fixed State slot, independent of NativeInitState and VtablesState.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static i.Progress.State PerAppDomainState;
	/// <summary>
	/// A further State slot. Like the other State fields it is a value type, so its fixed address
	/// points straight at its data rather than at a reference.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static i.Progress.State PerProcessState;
	/// <summary>
	/// A uint declared beside the two function-pointer fields that follow. Being unsigned,
	/// subtracting 1 from 0 in unchecked code wraps it to uint.MaxValue instead of going negative.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static void* ExitContext;
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int ExitFlag;

	/// <summary>
	/// Binds the Windows DecodePointer export, which reverses EncodePointer within the current
	/// process. An encoded value is only meaningful in the process that encoded it. The
	/// ReliabilityContract lets the call run inside constrained execution regions, and
	/// SuppressUnmanagedCodeSecurity skips the unmanaged-code permission stack walk on every call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[System.Security.SecurityCritical]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	public unsafe static extern void* DecodePointer(void* Ptr);
	/// <summary>
	/// Counterpart of DecodePointer. EncodePointer returns a process-specific encoded form of Ptr
	/// that only DecodePointer turns back into the original, so decoding a value that was never
	/// encoded gives a meaningless pointer. Unlike the payne.dll imports, these two use the default
	/// platform calling convention and do not record the last error.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	public unsafe static extern void* EncodePointer(void* Ptr);

	/// <summary>
	/// Binds an export of payne.dll by its decorated symbol, with the Cdecl convention.
	/// SetLastError = true makes the marshaller save the thread's last error after the call,
	/// readable through Marshal.GetLastWin32Error. The MethodImpl flags mark the body as native and
	/// keep the signature exactly as written, with no HRESULT-to-exception rewriting.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void OperatorDelete(void* memory);

	/// <summary>
	/// Carries no DllImport, so unlike its neighbours it is not looked up by name in payne.dll.
	/// MethodImplOptions.Unmanaged marks its body as native code. The uint size matches a 32-bit
	/// size_t, so requests above uint.MaxValue bytes cannot be expressed.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* OperatorNew(uint size);

	/// <summary>
	/// Uses the same entry point as OperatorDelete, so both names reach one native function. A
	/// block released through one name must not be released again through the other.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void delete(void* memory);

	/// <summary>
	/// The @ prefix lets the keyword new serve as a method name. It takes a uint byte count and
	/// returns an untyped pointer. It pairs by name with delete, whose export is a different
	/// symbol.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??2@YAPAXI@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* @new(uint size);

	/// <summary>
	/// Binds the C free function with Cdecl. It releases a block obtained from malloc below.
	/// Passing null does nothing under the C standard, but passing memory from new or any other
	/// allocator is undefined.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void free(void* memory);

	/// <summary>
	/// Binds the C malloc function with a uint byte count. It returns null when the request cannot
	/// be met, so callers must check the result. A size of 0 may yield null or a unique pointer,
	/// and a non-null result still has to go to free.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* malloc(uint size);

	/// <summary>
	/// A ThisCall import of a constructor for the std.locale.id type. The first argument is passed
	/// as the this pointer, in ECX on 32-bit x86, and the constructor returns that same pointer.
	/// _Addr is declared as a 32-bit uint.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??0id@locale@std@@QAE@I@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.locale.id* LocaleIdConstructor(std.locale.id* @this, uint _Addr);

	/// <summary>
	/// Declared with no parameters and no result, so a call passes nothing from managed code to the
	/// native function.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??1facet@locale@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void FacetDestructor();

	/// <summary>
	/// Takes the instance as a raw sbyte* rather than a typed pointer, with Cdecl. After the call
	/// the bytes at that address still exist, but the native object they held has been destroyed
	/// and must not be used.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??1bad_alloc@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void BadAllocDestructor(sbyte* instance);

	/// <summary>
	/// memmove copies count bytes and, unlike memcpy, gives the correct result when the ranges
	/// overlap; it returns destination. Example: moving 4 bytes from offset 0 to offset 2 of one
	/// buffer leaves the first four original bytes at offsets 2 to 5.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* memmove(void* destination, void* source, uint count);

	/// <summary>
	/// Takes the std exception instance as an sbyte*. The storage remains after the call but no
	/// longer holds a live native object.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??1exception@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ExceptionDestructor(sbyte* instance);

	/// <summary>
	/// Takes an int flags value and returns an sbyte* into native memory under Cdecl. The pointer
	/// is not tracked by the garbage collector.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??1__non_rtti_object@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* NonRttiObjectDestructor(int flags);

	/// <summary>
	/// Has the same shape as NonRttiObjectDestructor: an int flags argument, a native sbyte* result
	/// and the Cdecl convention.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??1bad_exception@std@@UAE@XZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* BadExceptionDestructor(int flags);

	/// <summary>
	/// Takes the storage block that __CxxRegisterExceptionObject filled and the int that call
	/// returned, passed here as rethrow. Register and Unregister must therefore run in that order
	/// on the same storage.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* exceptionObject, int rethrow);

	/// <summary>
	/// Returns the number of bytes the storage block for __CxxRegisterExceptionObject and
	/// __CxxUnregisterExceptionObject must hold. That block has to be sized with this value before
	/// registering.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Takes the exception pointers of an in-flight exception and returns an int flag telling
	/// whether it is a rethrow of the current C++ exception rather than a new throw.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int __CxxDetectRethrow(void* exceptionPointers);

	/// <summary>
	/// Records the exception described by exceptionPointers in storage, which must be at least
	/// __CxxQueryExceptionSize bytes long. The int it returns is the rethrow value to hand to
	/// __CxxUnregisterExceptionObject later for the same storage.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	/// <summary>
	/// Matches the C++ exception against the type descriptor given the flags, and copies the object
	/// into copyTarget when it matches. It returns an int exception-filter code rather than an
	/// HRESULT.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int __CxxExceptionFilter(void* exception, void* type, int flags, void* copyTarget);

	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??0exception@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.exception* ExceptionCopyConstructor(std.exception* @this, std.exception* _Other);

	/// <summary>
	/// A ThisCall import that receives only the this pointer. No source object is passed from
	/// managed code.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "??0__non_rtti_object@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void NonRttiObjectCopyConstructor(std.exception* @this);

	/// <summary>
	/// Raises a native C++ exception from exceptionObject as described by throwInfo, with StdCall.
	/// Control leaves through exception dispatch, so code placed after a call is never reached
	/// through a normal return.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	/// <summary>
	/// version is the DirectInput version the caller was built for, interfaceId selects the
	/// interface written to *output, and outer is null unless aggregating COM objects. PreserveSig
	/// leaves the HRESULT raw: a negative result means failure, and *output must not be used then.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "DirectInput8Create", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int DirectInput8Create(HINSTANCE__* instance, uint version, _GUID* interfaceId, void** output, IUnknown* outer);

	/// <summary>
	/// Copies at most _MaxCount characters into _Dest of _DestinationBufferCount elements and
	/// null-terminates, returning 0 on success. Example: a 6-element buffer, _MaxCount 5 and source
	/// "abcdefg" give "abcde". If the copy plus its terminator cannot fit, it fails with a nonzero
	/// code through the CRT invalid-parameter handling.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "strncpy_s", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int strncpy_s(sbyte* _Dest, uint _DestinationBufferCount, sbyte* _Source, uint _MaxCount);

	/// <summary>
	/// Closes a handle from mmioOpenW and returns 0 on success or an error code. The handle must
	/// not be used after this call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioClose", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint mmioClose(HMMIO__* hmmio, uint fuFlush);

	/// <summary>
	/// Moves the file position relative to the base iOrigin selects (start, current position or
	/// end). It returns the new offset from the start of the file, or -1 on error; seeking 8 from
	/// the start returns 8.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioSeek", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int mmioSeek(HMMIO__* hmmio, int lOffset, int iOrigin);

	/// <summary>
	/// Leaves a RIFF chunk entered with mmioDescend and moves the position past the chunk's end,
	/// including any pad byte. pmmcki must be the structure that descend filled, so descend and
	/// ascend calls nest like brackets.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioAscend", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint mmioAscend(HMMIO__* hmmio, _MMCKINFO* pmmcki, uint fuAscend);

	/// <summary>
	/// Reads up to cch bytes into pch. It returns the number of bytes actually read, 0 at end of
	/// file or -1 on error, so a short read near the end is normal.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioRead", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int mmioRead(HMMIO__* hmmio, sbyte* pch, int cch);

	/// <summary>
	/// Searches for a chunk from the current position, inside pmmckiParent when one is given, and
	/// fills pmmcki with its id, size and data offset. It returns 0 on success or an error code
	/// such as chunk-not-found.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioDescend", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint mmioDescend(HMMIO__* hmmio, _MMCKINFO* pmmcki, _MMCKINFO* pmmckiParent, uint fuDescend);

	/// <summary>
	/// Opens a file for multimedia I/O from a UTF-16 path; C# char is 16 bits, matching the W
	/// suffix. It returns a null handle on failure. Every non-null handle must eventually reach
	/// mmioClose.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "mmioOpenW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HMMIO__* mmioOpenW(char* pszFileName, _MMIOINFO* pmmioinfo, uint fdwOpen);

	/// <summary>
	/// Like OperatorNew, it has no DllImport. Given an HRESULT it returns a pointer to a
	/// null-terminated UTF-16 description.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern char* DXGetErrorDescriptionW(int hr);

	/// <summary>
	/// Bound the same way as DXGetErrorDescriptionW. Given an HRESULT it returns a pointer to a
	/// UTF-16 string.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern char* DXGetErrorStringW(int hr);

	/// <summary>
	/// Allocates an ID3DXBuffer of NumBytes bytes into *ppBuffer. For this and every int-returning
	/// D3DX import here, the result is a raw HRESULT where any negative value is a failure. A
	/// successfully created COM object must later be freed through its Release.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateBuffer", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateBuffer(uint NumBytes, ID3DXBuffer** ppBuffer);

	/// <summary>
	/// Like the other D3DPERF functions below, it sends a profiling marker to a graphics debugger
	/// and does not change rendering. color is a 32-bit ARGB value and wszName a null-terminated
	/// UTF-16 label.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_SetRegion", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void D3DPERF_SetRegion(uint color, char* wszName);

	/// <summary>
	/// Passes a bit mask of profiling options. It returns nothing, so the caller cannot see whether
	/// the setting took effect.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_SetOptions", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void D3DPERF_SetOptions(uint dwOptions);

	/// <summary>
	/// Places one instantaneous marker, whereas BeginEvent and EndEvent bracket a span of calls.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_SetMarker", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void D3DPERF_SetMarker(uint color, char* wszName);

	/// <summary>
	/// Returns nonzero when a profiling tool asks for the current frame to be rendered again.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_QueryRepeatFrame", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern int D3DPERF_QueryRepeatFrame();

	/// <summary>
	/// Returns a nonzero status when a profiling tool is attached. Callers can skip building marker
	/// labels when it returns 0.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_GetStatus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern uint D3DPERF_GetStatus();

	/// <summary>
	/// Closes the innermost event opened by D3DPERF_BeginEvent. Begins and ends must balance, so an
	/// early return between them leaves an event open.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_EndEvent", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern int D3DPERF_EndEvent();

	/// <summary>
	/// Opens a named event nested inside any event already open. The int it returns is a nesting
	/// level, not an HRESULT.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DPERF_BeginEvent", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DPERF_BeginEvent(uint color, char* wszName);

	/// <summary>
	/// Creates an animation controller with capacities fixed at creation: output matrices,
	/// registered animation sets, mixer tracks and queued events. Registering more sets than
	/// MaxNumAnimationSets later fails.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateAnimationController", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateAnimationController(uint MaxNumMatrices, uint MaxNumAnimationSets, uint MaxNumTracks, uint MaxNumEvents, ID3DXAnimationController** ppAnimController);

	/// <summary>
	/// Writes a text disassembly of pEffect into a new buffer in *ppDisassembly. A nonzero
	/// EnableColorCode produces colour-coded HTML instead of plain text.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXDisassembleEffect", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXDisassembleEffect(ID3DXEffect* pEffect, int EnableColorCode, ID3DXBuffer** ppDisassembly);

	/// <summary>
	/// Builds an effect from a UTF-16 path. pDefines is a macro array ended by an entry whose name
	/// and definition are both null. pSkipConstants lists, semicolon-separated in a narrow string,
	/// parameters not to share through pPool. Compiler messages go to ppCompilationErrors when it
	/// is non-null and may be filled even when the call fails, so that buffer must still be
	/// released.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateEffectFromFileExW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateEffectFromFileExW(IDirect3DDevice9* pDevice, char* pSrcFile, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, sbyte* pSkipConstants, uint Flags, ID3DXEffectPool* pPool, ID3DXEffect** ppEffect, ID3DXBuffer** ppCompilationErrors);

	/// <summary>
	/// In-memory form of the file variant: it reads SrcDataLen bytes of effect source or compiled
	/// data from pSrcData. The explicit length means the data need not be null-terminated.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateEffectEx", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateEffectEx(IDirect3DDevice9* pDevice, void* pSrcData, uint SrcDataLen, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, sbyte* pSkipConstants, uint Flags, ID3DXEffectPool* pPool, ID3DXEffect** ppEffect, ID3DXBuffer** ppCompilationErrors);

	/// <summary>
	/// Creates an effect compiler from a UTF-16 file and reports parse problems in ppParseErrors.
	/// The compiler object can then compile the whole effect or single shaders.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateEffectCompilerFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateEffectCompilerFromFileW(char* pSrcFile, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, uint Flags, ID3DXEffectCompiler** ppCompiler, ID3DXBuffer** ppParseErrors);

	/// <summary>
	/// In-memory form of D3DXCreateEffectCompilerFromFileW, taking SrcDataLen bytes of
	/// narrow-character source from pSrcData.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateEffectCompiler", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateEffectCompiler(sbyte* pSrcData, uint SrcDataLen, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, uint Flags, ID3DXEffectCompiler** ppCompiler, ID3DXBuffer** ppParseErrors);

	/// <summary>
	/// Creates a pool. Effects created with the same pool share parameters that their source
	/// declares as shared.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateEffectPool", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateEffectPool(ID3DXEffectPool** ppPool);

	/// <summary>
	/// Parses only the header of an image file held in memory. It fills pSrcInfo with dimensions,
	/// mip count, pixel format and file format without decoding pixels.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetImageInfoFromFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetImageInfoFromFileInMemory(void* pSrcData, uint SrcDataSize, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// File form of D3DXGetImageInfoFromFileInMemory, taking a UTF-16 path.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetImageInfoFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetImageInfoFromFileW(char* pSrcFile, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// Evaluates a texture shader from D3DXCreateTextureShader for every texel of pTexture to fill
	/// it procedurally.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFillTextureTX", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFillTextureTX(IDirect3DTexture9* pTexture, ID3DXTextureShader* pTextureShader);

	/// <summary>
	/// Builds a normal map in pTexture from heights in pSrcTexture. Channel picks the source
	/// channel that supplies the height, and Amplitude multiplies it, so doubling Amplitude doubles
	/// every slope.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeNormalMap", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeNormalMap(IDirect3DTexture9* pTexture, IDirect3DTexture9* pSrcTexture, tagPALETTEENTRY* pSrcPalette, uint Flags, uint Channel, float Amplitude);

	/// <summary>
	/// Width, Height or MipLevels passed as 0 or the default constant are taken from the file or
	/// give a full mip chain; a 256x256 image then yields 9 levels, 256 down to 1. Filter and
	/// MipFilter choose resampling, and ColorKey 0 disables colour keying. pSrcInfo and pPalette
	/// are optional outputs.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTextureFromFileExW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTextureFromFileExW(IDirect3DDevice9* pDevice, char* pSrcFile, uint Width, uint Height, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DTexture9** ppTexture);

	/// <summary>
	/// Same as D3DXCreateTextureFromFileExW but reads SrcDataSize bytes from pSrcData. Those bytes
	/// are a complete image file, not raw pixels.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTextureFromFileInMemoryEx", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTextureFromFileInMemoryEx(IDirect3DDevice9* pDevice, void* pSrcData, uint SrcDataSize, uint Width, uint Height, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DTexture9** ppTexture);

	/// <summary>
	/// Treats width, height, mip count and format as in/out values and rewrites them to what the
	/// device supports for this usage and pool. Callers should read them back rather than assume
	/// their request was kept.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCheckTextureRequirements", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCheckTextureRequirements(IDirect3DDevice9* pDevice, uint* pWidth, uint* pHeight, uint* pNumMipLevels, uint Usage, _D3DFORMAT* pFormat, _D3DPOOL Pool);

	/// <summary>
	/// Regenerates the mip levels below SrcLevel using Filter. With SrcLevel 0 on a 9-level
	/// texture, levels 1 through 8 are rebuilt from level 0.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFilterTexture", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFilterTexture(IDirect3DBaseTexture9* pBaseTexture, tagPALETTEENTRY* pPalette, uint SrcLevel, uint Filter);

	/// <summary>
	/// Encodes pSrcTexture to a UTF-16 path in DestFormat. pSrcPalette matters only for palettized
	/// formats.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveTextureToFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveTextureToFileW(char* pDestFile, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DBaseTexture9* pSrcTexture, tagPALETTEENTRY* pSrcPalette);

	/// <summary>
	/// Same as D3DXSaveTextureToFileW but returns the encoded file bytes in a new ID3DXBuffer,
	/// which the caller must release.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveTextureToFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveTextureToFileInMemory(ID3DXBuffer** ppDestBuf, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DBaseTexture9* pSrcTexture, tagPALETTEENTRY* pSrcPalette);

	/// <summary>
	/// Volume-texture counterpart of D3DXFillTextureTX. The texture shader runs once per voxel.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFillVolumeTextureTX", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFillVolumeTextureTX(IDirect3DVolumeTexture9* pTexture, ID3DXTextureShader* pTextureShader);

	/// <summary>
	/// Volume counterpart of D3DXCreateTextureFromFileExW, with an extra Depth argument after
	/// Height.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateVolumeTextureFromFileExW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateVolumeTextureFromFileExW(IDirect3DDevice9* pDevice, char* pSrcFile, uint Width, uint Height, uint Depth, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DVolumeTexture9** ppVolumeTexture);

	/// <summary>
	/// In-memory volume loader. pSrcData holds a complete image file of SrcDataSize bytes.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateVolumeTextureFromFileInMemoryEx", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateVolumeTextureFromFileInMemoryEx(IDirect3DDevice9* pDevice, void* pSrcData, uint SrcDataSize, uint Width, uint Height, uint Depth, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DVolumeTexture9** ppVolumeTexture);

	/// <summary>
	/// Volume counterpart of D3DXCheckTextureRequirements. It may also rewrite the depth.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCheckVolumeTextureRequirements", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCheckVolumeTextureRequirements(IDirect3DDevice9* pDevice, uint* pWidth, uint* pHeight, uint* pDepth, uint* pNumMipLevels, uint Usage, _D3DFORMAT* pFormat, _D3DPOOL Pool);

	/// <summary>
	/// Cube-texture counterpart of D3DXFillTextureTX. The shader is evaluated for every texel of
	/// all six faces.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFillCubeTextureTX", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFillCubeTextureTX(IDirect3DCubeTexture9* pCubeTexture, ID3DXTextureShader* pTextureShader);

	/// <summary>
	/// Cube loader from a UTF-16 path. Size is a single edge length because every face is square.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateCubeTextureFromFileExW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateCubeTextureFromFileExW(IDirect3DDevice9* pDevice, char* pSrcFile, uint Size, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DCubeTexture9** ppCubeTexture);

	/// <summary>
	/// In-memory cube loader taking SrcDataSize bytes of a complete image file.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateCubeTextureFromFileInMemoryEx", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateCubeTextureFromFileInMemoryEx(IDirect3DDevice9* pDevice, void* pSrcData, uint SrcDataSize, uint Size, uint MipLevels, uint Usage, _D3DFORMAT Format, _D3DPOOL Pool, uint Filter, uint MipFilter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo, tagPALETTEENTRY* pPalette, IDirect3DCubeTexture9** ppCubeTexture);

	/// <summary>
	/// Cube counterpart of the requirements check. A single pSize is rewritten in place of width
	/// and height.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCheckCubeTextureRequirements", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCheckCubeTextureRequirements(IDirect3DDevice9* pDevice, uint* pSize, uint* pNumMipLevels, uint Usage, _D3DFORMAT* pFormat, _D3DPOOL Pool);

	/// <summary>
	/// Builds a texture shader from compiled shader tokens at pFunction. The result feeds the
	/// Fill*TX functions above and is released when no longer needed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTextureShader", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTextureShader(uint* pFunction, ID3DXTextureShader** ppTextureShader);

	/// <summary>
	/// Merges vertices whose components differ by less than the pEpsilons tolerances. Adjacency
	/// arrays hold three entries per face, so a 12-face mesh needs 36. pFaceRemap and ppVertexRemap
	/// report where faces and vertices moved.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXWeldVertices", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXWeldVertices(ID3DXMesh* pMesh, uint Flags, _D3DXWELDEPSILONS* pEpsilons, uint* pAdjacencyIn, uint* pAdjacencyOut, uint* pFaceRemap, ID3DXBuffer** ppVertexRemap);

	/// <summary>
	/// Tessellates one triangular patch from pVB into pMesh, with per-edge segment counts in
	/// pNumSegs. pMesh must already be large enough; D3DXTriPatchSize computes the required sizes
	/// first.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXTessellateTriPatch", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXTessellateTriPatch(IDirect3DVertexBuffer9* pVB, float* pNumSegs, _D3DVERTEXELEMENT9* pInDecl, _D3DTRIPATCH_INFO* pPatchInfo, ID3DXMesh* pMesh);

	/// <summary>
	/// Rectangular counterpart of D3DXTessellateTriPatch. Buffer sizes come from D3DXRectPatchSize.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXTessellateRectPatch", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXTessellateRectPatch(IDirect3DVertexBuffer9* pVB, float* pNumSegs, _D3DVERTEXELEMENT9* pInDecl, _D3DRECTPATCH_INFO* pRectPatchInfo, ID3DXMesh* pMesh);

	/// <summary>
	/// Turns each triangle into an N-patch split into NumSegs segments per edge and returns a new
	/// mesh plus adjacency. A nonzero QuadraticInterpNormals interpolates normals quadratically
	/// rather than linearly.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXTessellateNPatches", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXTessellateNPatches(ID3DXMesh* pMeshIn, uint* pAdjacencyIn, float NumSegs, int QuadraticInterpNormals, ID3DXMesh** ppMeshOut, ID3DXBuffer** ppAdjacencyOut);

	/// <summary>
	/// Reduces the mesh toward MinValue faces or vertices, as Options selects, guided by the
	/// attribute and per-vertex weights. The result is a new mesh in *ppMesh; the input is not
	/// changed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSimplifyMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSimplifyMesh(ID3DXMesh* pMesh, uint* pAdjacency, _D3DXATTRIBUTEWEIGHTS* pVertexAttributeWeights, float* pVertexWeights, uint MinValue, uint Options, ID3DXMesh** ppMesh);

	/// <summary>
	/// Saves the mesh with NumMaterials entries from pMaterials and pEffectInstances to a UTF-16
	/// path. Format chooses the .x encoding.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveMeshToXW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveMeshToXW(char* pFilename, ID3DXMesh* pMesh, uint* pAdjacency, _D3DXMATERIAL* pMaterials, _D3DXEFFECTINSTANCE* pEffectInstances, uint NumMaterials, uint Format);

	/// <summary>
	/// Joins NumMeshes meshes into one. pGeomXForms and pTextureXForms, when non-null, hold one
	/// matrix per input mesh for its positions and texture coordinates. pDecl fixes the output
	/// vertex layout.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXConcatenateMeshes", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXConcatenateMeshes(ID3DXMesh** ppMeshes, uint NumMeshes, uint Options, D3DXMATRIX* pGeomXForms, D3DXMATRIX* pTextureXForms, _D3DVERTEXELEMENT9* pDecl, IDirect3DDevice9* pD3DDevice, ID3DXMesh** ppMeshOut);

	/// <summary>
	/// Each semantic and index pair names the input texture channel or an output channel for the U
	/// and V partials and the normal. The three thresholds decide when edges are split or points
	/// treated as singular. ppVertexMapping reports which input vertex each output vertex came
	/// from.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeTangentFrameEx", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeTangentFrameEx(ID3DXMesh* pMesh, uint dwTextureInSemantic, uint dwTextureInIndex, uint dwUPartialOutSemantic, uint dwUPartialOutIndex, uint dwVPartialOutSemantic, uint dwVPartialOutIndex, uint dwNormalOutSemantic, uint dwNormalOutIndex, uint Options, uint* pAdjacency, float fPartialEdgeThreshold, float fSingularPointThreshold, float fNormalEdgeThreshold, ID3DXMesh** ppMeshOut, ID3DXBuffer** ppVertexMapping);

	/// <summary>
	/// Writes tangents and binormals into the texture channels TangentIndex and BinormIndex,
	/// computed from texture stage TexStage. A nonzero Wrap treats the texture coordinates as
	/// wrapping.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeTangent", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeTangent(ID3DXMesh* Mesh, uint TexStage, uint TangentIndex, uint BinormIndex, uint Wrap, uint* pAdjacency);

	/// <summary>
	/// Recomputes the vertex normals of pMesh in place. pAdjacency, when given, holds three entries
	/// per face.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeNormals", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeNormals(ID3DXBaseMesh* pMesh, uint* pAdjacency);

	/// <summary>
	/// Checks pMeshIn and returns a failing HRESULT when it is invalid. The text in
	/// ppErrorsAndWarnings explains what is wrong.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXValidMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXValidMesh(ID3DXMesh* pMeshIn, uint* pAdjacency, ID3DXBuffer** ppErrorsAndWarnings);

	/// <summary>
	/// Repairs the problem kinds CleanType selects into a new mesh and writes adjacency for it.
	/// Messages about what was found go to ppErrorsAndWarnings.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCleanMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCleanMesh(_D3DXCLEANTYPE CleanType, ID3DXMesh* pMeshIn, uint* pAdjacencyIn, ID3DXMesh** ppMeshOut, uint* pAdjacencyOut, ID3DXBuffer** ppErrorsAndWarnings);

	/// <summary>
	/// Frees a DC from CreateCompatibleDC or CreateDCW; a DC from GetDC goes to ReleaseDC instead.
	/// Objects selected into the DC should be swapped back before deleting it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "DeleteDC", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int DeleteDC(HDC__* hdc);

	/// <summary>
	/// Deletes a GDI object such as a font or bitmap. It must not be deleted while still selected
	/// into a DC, so the value SelectObject returned is put back first.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "DeleteObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int DeleteObject(void* handle);

	/// <summary>
	/// Builds a 3D text mesh using the font selected into hDC, which must be a TrueType outline
	/// font; CreateCompatibleDC and SelectObject above can provide such a DC. Deviation bounds the
	/// curve approximation error and Extrusion sets the depth. pGlyphMetrics, if non-null, needs
	/// one entry per character of pText.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTextW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTextW(IDirect3DDevice9* pDevice, HDC__* hDC, char* pText, float Deviation, float Extrusion, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency, _GLYPHMETRICSFLOAT* pGlyphMetrics);

	/// <summary>
	/// Selects h into hdc and returns the object it replaced. Keeping that value and selecting it
	/// back before DeleteDC or DeleteObject restores the DC and lets h be freed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "SelectObject", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* SelectObject(HDC__* hdc, void* h);

	/// <summary>
	/// Creates a memory DC compatible with hdc, or with the screen when hdc is null. It starts with
	/// a 1x1 monochrome bitmap and must be freed with DeleteDC.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "CreateCompatibleDC", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HDC__* CreateCompatibleDC(HDC__* hdc);

	/// <summary>
	/// Creates a torus mesh. Sides and Rings set the tessellation, and ppAdjacency, when non-null,
	/// receives three entries per face.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTorus", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTorus(IDirect3DDevice9* pDevice, float InnerRadius, float OuterRadius, uint Sides, uint Rings, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency);

	/// <summary>
	/// Takes no size arguments, so the teapot's size can only be changed through a transform.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateTeapot", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateTeapot(IDirect3DDevice9* pDevice, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency);

	/// <summary>
	/// Creates a sphere mesh. Slices divide it around its axis and Stacks along it, so raising
	/// either gives a smoother surface and more faces.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSphere", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSphere(IDirect3DDevice9* pDevice, float Radius, uint Slices, uint Stacks, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency);

	/// <summary>
	/// Creates a cylinder along z, with Radius1 at the negative-z end and Radius2 at the positive
	/// end. Equal radii give a straight cylinder and a zero radius gives a cone.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateCylinder", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateCylinder(IDirect3DDevice9* pDevice, float Radius1, float Radius2, float Length, uint Slices, uint Stacks, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency);

	/// <summary>
	/// Creates a box centred on the origin with the given Width, Height and Depth.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateBox", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateBox(IDirect3DDevice9* pDevice, float Width, float Height, float Depth, ID3DXMesh** ppMesh, ID3DXBuffer** ppAdjacency);

	/// <summary>
	/// Computes tangent frames in place on pMesh using default channels. Options selects the
	/// behaviour.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeTangentFrame", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeTangentFrame(ID3DXMesh* pMesh, uint Options);

	/// <summary>
	/// Loads a skinned mesh from an open .x data object. It returns adjacency, materials, effect
	/// instances, the material count, skin info and the mesh, and each returned buffer or object
	/// must be released separately.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadSkinMeshFromXof", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadSkinMeshFromXof(ID3DXFileData* pxofMesh, uint Options, IDirect3DDevice9* pDevice, ID3DXBuffer** ppAdjacency, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXSkinInfo** ppSkinInfo, ID3DXMesh** ppMesh);

	/// <summary>
	/// Loads a mesh from a UTF-16 .x path. *pNumMaterials gives how many material entries the
	/// materials buffer holds; 3 means three. The adjacency, materials and effect-instance outputs
	/// may be null when not wanted.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadMeshFromXW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadMeshFromXW(char* pFilename, uint Options, IDirect3DDevice9* pDevice, ID3DXBuffer** ppAdjacency, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXMesh** ppMesh);

	/// <summary>
	/// In-memory form of D3DXLoadMeshFromXW, reading SizeOfMemory bytes of .x data from Memory.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadMeshFromXInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadMeshFromXInMemory(void* Memory, uint SizeOfMemory, uint Options, IDirect3DDevice9* pDevice, ID3DXBuffer** ppAdjacency, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXMesh** ppMesh);

	/// <summary>
	/// Creates an empty mesh of NumFaces and NumVertices laid out by an FVF code. Without the
	/// 32-bit option in Options, indices are 16-bit and cannot exceed 65535.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateMeshFVF", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateMeshFVF(uint NumFaces, uint NumVertices, uint Options, uint FVF, IDirect3DDevice9* pD3DDevice, ID3DXMesh** ppMesh);

	/// <summary>
	/// Same as D3DXCreateMeshFVF but describes the layout with a declaration array ended by the end
	/// marker.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateMesh(uint NumFaces, uint NumVertices, uint Options, _D3DVERTEXELEMENT9* pDeclaration, IDirect3DDevice9* pD3DDevice, ID3DXMesh** ppMesh);

	/// <summary>
	/// Same as D3DXIntersect but tests only faces whose attribute is AttribId.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXIntersectSubset", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXIntersectSubset(ID3DXBaseMesh* pMesh, uint AttribId, D3DXVECTOR3* pRayPos, D3DXVECTOR3* pRayDir, int* pHit, uint* pFaceIndex, float* pU, float* pV, float* pDist, ID3DXBuffer** ppAllHits, uint* pCountOfHits);

	/// <summary>
	/// Casts a ray from pRayPos along pRayDir; *pHit is nonzero when anything is hit. pFaceIndex,
	/// pU, pV and pDist describe the nearest hit, whose point is the face's first vertex plus U and
	/// V times its two edges. ppAllHits and pCountOfHits list every hit.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXIntersect", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXIntersect(ID3DXBaseMesh* pMesh, D3DXVECTOR3* pRayPos, D3DXVECTOR3* pRayDir, int* pHit, uint* pFaceIndex, float* pU, float* pV, float* pDist, ID3DXBuffer** ppAllHits, uint* pCountOfHits);

	/// <summary>
	/// Converts subset AttribId into triangle strips in a new index buffer. ppStripLengths gives
	/// each strip's face count, and pNumStrips gives how many strips there are.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXConvertMeshSubsetToStrips", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXConvertMeshSubsetToStrips(ID3DXBaseMesh* pMesh, uint AttribId, uint IBOptions, IDirect3DIndexBuffer9** ppIndexBuffer, uint* pNumIndices, ID3DXBuffer** ppStripLengths, uint* pNumStrips);

	/// <summary>
	/// Produces one strip for the subset, joined with degenerate triangles. pNumIndices receives
	/// the index count.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXConvertMeshSubsetToSingleStrip", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXConvertMeshSubsetToSingleStrip(ID3DXBaseMesh* MeshIn, uint AttribId, uint IBOptions, IDirect3DIndexBuffer9** ppIndexBuffer, uint* pNumIndices);

	/// <summary>
	/// Counts the elements of pDecl up to, but not including, the end marker. An array holding only
	/// the end marker gives 0.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetDeclLength", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint D3DXGetDeclLength(_D3DVERTEXELEMENT9* pDecl);

	/// <summary>
	/// Loads a progressive mesh with its materials and effect instances from a COM stream.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreatePMeshFromStream", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreatePMeshFromStream(IStream* pStream, uint Options, IDirect3DDevice9* pDevice, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXPMesh** ppPMesh);

	/// <summary>
	/// Builds a progressive mesh that can be reduced at run time down to MinValue faces or
	/// vertices. It takes the same weights as D3DXSimplifyMesh.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGeneratePMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGeneratePMesh(ID3DXMesh* pMesh, uint* pAdjacency, _D3DXATTRIBUTEWEIGHTS* pVertexAttributeWeights, float* pVertexWeights, uint MinValue, uint Options, ID3DXPMesh** ppPMesh);

	/// <summary>
	/// Loads a patch mesh, with materials and effect instances, from an .x data object.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadPatchMeshFromXof", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadPatchMeshFromXof(ID3DXFileData* pxofMesh, uint Options, IDirect3DDevice9* pD3DDevice, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXPatchMesh** ppPatchMesh);

	/// <summary>
	/// Wraps a triangle mesh held in system memory as an N-patch mesh in *ppPatchMesh.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateNPatchMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateNPatchMesh(ID3DXMesh* pMeshSysMem, ID3DXPatchMesh** ppPatchMesh);

	/// <summary>
	/// Creates an empty patch mesh of NumPatches patches over NumVertices control vertices,
	/// described by pInfo and pDecl.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreatePatchMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreatePatchMesh(_D3DXPATCHINFO* pInfo, uint NumPatches, uint NumVertices, uint Options, _D3DVERTEXELEMENT9* pDecl, IDirect3DDevice9* pD3D, ID3DXPatchMesh** ppPatchMesh);

	/// <summary>
	/// Creates a simplification mesh that can be reduced step by step, unlike the one-shot
	/// D3DXSimplifyMesh.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSPMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSPMesh(ID3DXMesh* pMesh, uint* pAdjacency, _D3DXATTRIBUTEWEIGHTS* pVertexAttributeWeights, float* pVertexWeights, ID3DXSPMesh** ppSMesh);

	/// <summary>
	/// Returns the Fresnel reflectance as a float, not an HRESULT. CosTheta is the cosine of the
	/// angle between view and normal, and RefractionIndex the relative index.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFresnelTerm", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float D3DXFresnelTerm(float CosTheta, float RefractionIndex);

	/// <summary>
	/// Returns nonzero when the SDK versions passed by the caller match the installed runtime. A
	/// zero result means the headers and runtime disagree.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCheckVersion", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCheckVersion(uint D3DSdkVersion, uint D3DXSdkVersion);

	/// <summary>
	/// Takes an untyped data pointer, two counts, an int flag and a uint array to fill. The counts
	/// come in the order vertices, then faces.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXOptimizeVertices", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXOptimizeVertices(void* pPointsReps, uint NumVertices, uint NumFaces, int HighPrecision, uint* pVertexRemap);

	/// <summary>
	/// Fills pFaceRemap with one entry per face giving a reordered face sequence. Is32BitIndices
	/// picks 4-byte or 2-byte indices, so 100 faces read 300 indices, 1200 or 600 bytes.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXOptimizeFaces", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXOptimizeFaces(void* pIndices, uint NumFaces, uint NumVertices, int Is32BitIndices, uint* pFaceRemap);

	/// <summary>
	/// Turns D3DX debug output on or off and returns the previous setting, so the caller can
	/// restore it later.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXDebugMute", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern int D3DXDebugMute(int Mute);

	/// <summary>
	/// Computes how many triangles and vertices tessellating a triangle patch with the fNumSegs
	/// segment counts produces. This lets buffers for D3DXTessellateTriPatch be sized first.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXTriPatchSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXTriPatchSize(float* fNumSegs, uint* prim_count, uint* vert_count);

	/// <summary>
	/// Rectangular counterpart of D3DXTriPatchSize, used before D3DXTessellateRectPatch.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXRectPatchSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXRectPatchSize(float* fNumSegs, uint* pTriangles, uint* pVertices);

	/// <summary>
	/// Writes into pOutput the vertex declaration that tessellating data laid out as pInput would
	/// output.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGenerateOutputDecl", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGenerateOutputDecl(_D3DVERTEXELEMENT9* pOutput, _D3DVERTEXELEMENT9* pInput);

	/// <summary>
	/// Converts a declaration into an FVF code in *pFVF. It fails when the layout cannot be
	/// expressed as an FVF.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFVFFromDeclarator", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFVFFromDeclarator(_D3DVERTEXELEMENT9* pDeclarator, uint* pFVF);

	/// <summary>
	/// Converts an FVF into a declaration. pDeclarator must have room for the maximum declaration
	/// length plus the end marker, since the function writes that marker.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXDeclaratorFromFVF", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXDeclaratorFromFVF(uint FVF, _D3DVERTEXELEMENT9* pDeclarator);

	/// <summary>
	/// Returns the byte size of one vertex of the FVF. A position, a normal and one 2D texture
	/// coordinate give 12 + 12 + 8 = 32.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetFVFVertexSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern uint D3DXGetFVFVertexSize(uint FVF);

	/// <summary>
	/// Adds up the sizes of only those elements of pDecl whose stream number equals Stream.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetDeclVertexSize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint D3DXGetDeclVertexSize(_D3DVERTEXELEMENT9* pDecl, uint Stream);

	/// <summary>
	/// Returns a narrow string naming the highest pixel shader profile the device supports. It
	/// suits the pProfile argument of D3DXCompileShader.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetPixelShaderProfile", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* D3DXGetPixelShaderProfile(IDirect3DDevice9* pDevice);

	/// <summary>
	/// Vertex-shader counterpart of D3DXGetPixelShaderProfile.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetVertexShaderProfile", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* D3DXGetVertexShaderProfile(IDirect3DDevice9* pDevice);

	/// <summary>
	/// Returns a number for the device's feature level, such as 900 for a Direct3D 9 class driver.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetDriverLevel", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint D3DXGetDriverLevel(IDirect3DDevice9* pDevice);

	/// <summary>
	/// Copies scanLines rows starting at startScan into bits, in the format info describes. With
	/// bits null it only fills in info. The bitmap must not be selected into a DC during the call.
	/// It returns the rows copied, or 0 on failure.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetDIBits", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetDIBits(HDC__* hdc, HBITMAP__* bitmap, uint startScan, uint scanLines, void* bits, tagBITMAPINFO* info, uint usage);

	/// <summary>
	/// Releases a DC obtained from GetDC for the same window. It returns 1 when the DC was
	/// released.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "ReleaseDC", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int ReleaseDC(HWND__* window, HDC__* hdc);

	/// <summary>
	/// Gets a DC for the window's client area, or for the screen when window is null. Each one must
	/// be returned through ReleaseDC.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetDC", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HDC__* GetDC(HWND__* window);

	/// <summary>
	/// Writes up to size bytes describing the GDI object into buffer. With buffer null it returns
	/// the size needed, so one call can size the buffer and a second fill it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetObjectW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetObjectW(void* handle, int size, void* buffer);

	/// <summary>
	/// Fills iconInfo and creates the mask and colour bitmaps inside it. The caller must delete
	/// both with DeleteObject.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetIconInfo", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetIconInfo(HICON__* icon, _ICONINFO* iconInfo);

	/// <summary>
	/// Copies the region's rectangles into data, with count as the buffer size in bytes. With data
	/// null it returns the bytes needed, so a first call sizes the buffer and a second fills it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetRegionData", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint GetRegionData(HRGN__* region, uint count, _RGNDATA* data);

	/// <summary>
	/// Creates a D3DX font from GDI-style parameters, naming the face with a UTF-16 pFaceName.
	/// Height is in logical units, and a nonzero Italic requests italics.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateFontW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateFontW(IDirect3DDevice9* pDevice, int Height, uint Width, uint Weight, uint MipLevels, int Italic, uint CharSet, uint OutputPrecision, uint Quality, uint PitchAndFamily, char* pFaceName, ID3DXFont** ppFont);

	/// <summary>
	/// Returns the version token at the start of the compiled shader tokens at pFunction, as a
	/// uint.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetShaderVersion", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint D3DXGetShaderVersion(uint* pFunction);

	/// <summary>
	/// Fills pSamplers with pointers to the sampler names used by the shader. Calling with
	/// pSamplers null first gives the count in *pCount, so the array can be sized before a second
	/// call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetShaderSamplers", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetShaderSamplers(uint* pFunction, sbyte** pSamplers, uint* pCount);

	/// <summary>
	/// Lists the shader's output semantics into pSemantics with the count in *pCount. The array
	/// must hold every entry.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetShaderOutputSemantics", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetShaderOutputSemantics(uint* pFunction, _D3DXSEMANTIC* pSemantics, uint* pCount);

	/// <summary>
	/// Input counterpart of D3DXGetShaderOutputSemantics.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetShaderInputSemantics", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetShaderInputSemantics(uint* pFunction, _D3DXSEMANTIC* pSemantics, uint* pCount);

	/// <summary>
	/// Builds a constant table from the shader's embedded data and returns it in *ppConstantTable,
	/// which must be released.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXGetShaderConstantTable", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXGetShaderConstantTable(uint* pFunction, ID3DXConstantTable** ppConstantTable);

	/// <summary>
	/// Finds the comment block tagged FourCC in the shader. *ppData then points into the shader
	/// tokens themselves, so it stays valid only while that memory does.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFindShaderComment", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFindShaderComment(uint* pFunction, uint FourCC, void** ppData, uint* pSizeInBytes);

	/// <summary>
	/// Disassembles shader tokens into a new buffer. A nonzero EnableColorCode gives colour-coded
	/// HTML, and pComments is an optional narrow string placed at the top.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXDisassembleShader", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXDisassembleShader(uint* pShader, int EnableColorCode, sbyte* pComments, ID3DXBuffer** ppDisassembly);

	/// <summary>
	/// Runs only the preprocessor on a UTF-16 file and returns the expanded text or error messages.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXPreprocessShaderFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXPreprocessShaderFromFileW(char* pSrcFile, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, ID3DXBuffer** ppShaderText, ID3DXBuffer** ppErrorMsgs);

	/// <summary>
	/// In-memory counterpart of D3DXPreprocessShaderFromFileW, reading SrcDataSize bytes of narrow
	/// source.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXPreprocessShader", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXPreprocessShader(sbyte* pSrcData, uint SrcDataSize, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, ID3DXBuffer** ppShaderText, ID3DXBuffer** ppErrorMsgs);

	/// <summary>
	/// Compiles the HLSL function named pFunctionName for profile pProfile; both are narrow
	/// strings. It returns the bytecode, errors and a constant table, each to be released when
	/// non-null.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCompileShaderFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCompileShaderFromFileW(char* pSrcFile, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, sbyte* pFunctionName, sbyte* pProfile, uint Flags, ID3DXBuffer** ppShader, ID3DXBuffer** ppErrorMsgs, ID3DXConstantTable** ppConstantTable);

	/// <summary>
	/// In-memory counterpart of D3DXCompileShaderFromFileW, reading SrcDataLen bytes of narrow
	/// source.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCompileShader", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCompileShader(sbyte* pSrcData, uint SrcDataLen, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, sbyte* pFunctionName, sbyte* pProfile, uint Flags, ID3DXBuffer** ppShader, ID3DXBuffer** ppErrorMsgs, ID3DXConstantTable** ppConstantTable);

	/// <summary>
	/// Assembles shader assembly from a UTF-16 file into bytecode, with any messages in
	/// ppErrorMsgs.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXAssembleShaderFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXAssembleShaderFromFileW(char* pSrcFile, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, uint Flags, ID3DXBuffer** ppShader, ID3DXBuffer** ppErrorMsgs);

	/// <summary>
	/// In-memory counterpart of D3DXAssembleShaderFromFileW.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXAssembleShader", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXAssembleShader(sbyte* pSrcData, uint SrcDataLen, _D3DXMACRO* pDefines, ID3DXInclude* pInclude, uint Flags, ID3DXBuffer** ppShader, ID3DXBuffer** ppErrorMsgs);

	/// <summary>
	/// Creates a helper for rendering into a cube or sphere environment map with edge Size. A
	/// nonzero DepthStencil also creates a depth buffer of DepthStencilFormat.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateRenderToEnvMap", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateRenderToEnvMap(IDirect3DDevice9* pDevice, uint Size, uint MipLevels, _D3DFORMAT Format, int DepthStencil, _D3DFORMAT DepthStencilFormat, ID3DXRenderToEnvMap** ppRenderToEnvMap);

	/// <summary>
	/// Creates a helper for rendering into a Width by Height surface, with an optional depth buffer
	/// in the same manner as D3DXCreateRenderToEnvMap.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateRenderToSurface", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateRenderToSurface(IDirect3DDevice9* pDevice, uint Width, uint Height, _D3DFORMAT Format, int DepthStencil, _D3DFORMAT DepthStencilFormat, ID3DXRenderToSurface** ppRenderToSurface);

	/// <summary>
	/// Creates a matrix stack object in *ppStack, to be released when done.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateMatrixStack", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateMatrixStack(uint Flags, ID3DXMatrixStack** ppStack);

	/// <summary>
	/// Encodes a surface to a UTF-16 path. A null pSrcRect saves the whole surface.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveSurfaceToFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveSurfaceToFileW(char* pDestFile, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DSurface9* pSrcSurface, tagPALETTEENTRY* pSrcPalette, tagRECT* pSrcRect);

	/// <summary>
	/// Same as D3DXSaveSurfaceToFileW but returns the encoded bytes in a new buffer that the caller
	/// releases.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveSurfaceToFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveSurfaceToFileInMemory(ID3DXBuffer** ppDestBuf, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DSurface9* pSrcSurface, tagPALETTEENTRY* pSrcPalette, tagRECT* pSrcRect);

	/// <summary>
	/// Copies between surfaces with format conversion and scaling by Filter; null rectangles mean
	/// the whole surface. ColorKey 0 disables keying; otherwise matching pixels become transparent
	/// black.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadSurfaceFromSurface", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadSurfaceFromSurface(IDirect3DSurface9* pDestSurface, tagPALETTEENTRY* pDestPalette, tagRECT* pDestRect, IDirect3DSurface9* pSrcSurface, tagPALETTEENTRY* pSrcPalette, tagRECT* pSrcRect, uint Filter, uint ColorKey);

	/// <summary>
	/// Loads image data from a UTF-16 file into a rectangle of a surface, reporting the source
	/// format in pSrcInfo.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadSurfaceFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadSurfaceFromFileW(IDirect3DSurface9* pDestSurface, tagPALETTEENTRY* pDestPalette, tagRECT* pDestRect, char* pSrcFile, tagRECT* pSrcRect, uint Filter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// In-memory counterpart of D3DXLoadSurfaceFromFileW, where SrcData is the byte count of the
	/// image file at pSrcData.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadSurfaceFromFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadSurfaceFromFileInMemory(IDirect3DSurface9* pDestSurface, tagPALETTEENTRY* pDestPalette, tagRECT* pDestRect, void* pSrcData, uint SrcData, tagRECT* pSrcRect, uint Filter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// Loads raw pixels; SrcPitch is bytes per row, so a 256-pixel row of a 32-bit format has a
	/// pitch of 1024. A padded pitch larger than the row is allowed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadSurfaceFromMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadSurfaceFromMemory(IDirect3DSurface9* pDestSurface, tagPALETTEENTRY* pDestPalette, tagRECT* pDestRect, void* pSrcMemory, _D3DFORMAT SrcFormat, uint SrcPitch, tagPALETTEENTRY* pSrcPalette, tagRECT* pSrcRect, uint Filter, uint ColorKey);

	/// <summary>
	/// Volume counterpart of D3DXSaveSurfaceToFileW. A _D3DBOX selects the region.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveVolumeToFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveVolumeToFileW(char* pDestFile, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DVolume9* pSrcVolume, tagPALETTEENTRY* pSrcPalette, _D3DBOX* pSrcBox);

	/// <summary>
	/// Volume counterpart of D3DXSaveSurfaceToFileInMemory.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveVolumeToFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveVolumeToFileInMemory(ID3DXBuffer** ppDestBuf, _D3DXIMAGE_FILEFORMAT DestFormat, IDirect3DVolume9* pSrcVolume, tagPALETTEENTRY* pSrcPalette, _D3DBOX* pSrcBox);

	/// <summary>
	/// Volume counterpart of D3DXLoadSurfaceFromSurface, using boxes instead of rectangles.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadVolumeFromVolume", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadVolumeFromVolume(IDirect3DVolume9* pDestVolume, tagPALETTEENTRY* pDestPalette, _D3DBOX* pDestBox, IDirect3DVolume9* pSrcVolume, tagPALETTEENTRY* pSrcPalette, _D3DBOX* pSrcBox, uint Filter, uint ColorKey);

	/// <summary>
	/// Loads a volume from a UTF-16 file into the region pDestBox gives.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadVolumeFromFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadVolumeFromFileW(IDirect3DVolume9* pDestVolume, tagPALETTEENTRY* pDestPalette, _D3DBOX* pDestBox, char* pSrcFile, _D3DBOX* pSrcBox, uint Filter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// In-memory counterpart of D3DXLoadVolumeFromFileW, where SrcData is the byte count.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadVolumeFromFileInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadVolumeFromFileInMemory(IDirect3DVolume9* pDestVolume, tagPALETTEENTRY* pDestPalette, _D3DBOX* pDestBox, void* pSrcData, uint SrcData, _D3DBOX* pSrcBox, uint Filter, uint ColorKey, _D3DXIMAGE_INFO* pSrcInfo);

	/// <summary>
	/// Creates skin info for NumVertices vertices laid out by FVF and NumBones bones.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSkinInfoFVF", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSkinInfoFVF(uint NumVertices, uint FVF, uint NumBones, ID3DXSkinInfo** ppSkinInfo);

	/// <summary>
	/// Rebuilds skin info from a mesh that already carries blend weights, using
	/// pBoneCombinationTable over NumBones bones.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSkinInfoFromBlendedMesh", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSkinInfoFromBlendedMesh(ID3DXBaseMesh* pMesh, uint NumBones, _D3DXBONECOMBINATION* pBoneCombinationTable, ID3DXSkinInfo** ppSkinInfo);

	/// <summary>
	/// Creates skin info from a declaration array instead of an FVF code.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSkinInfo", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSkinInfo(uint NumVertices, _D3DVERTEXELEMENT9* pDeclaration, uint NumBones, ID3DXSkinInfo** ppSkinInfo);

	/// <summary>
	/// Creates a line-drawing object bound to pDevice.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateLine", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateLine(IDirect3DDevice9* pDevice, ID3DXLine** ppLine);

	/// <summary>
	/// Creates a sprite batcher bound to pDevice.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateSprite", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateSprite(IDirect3DDevice9* pDevice, ID3DXSprite** ppSprite);

	/// <summary>
	/// Creates an .x file reader and writer object, to be released when done.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFileCreate", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFileCreate(ID3DXFile** lplpDirectXFile);

	/// <summary>
	/// Saves a frame hierarchy and its animation controller to a UTF-16 path. pUserDataSaver can
	/// write extra data and may be null.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSaveMeshHierarchyToFileW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSaveMeshHierarchyToFileW(char* Filename, uint XFormat, _D3DXFRAME* pFrameRoot, ID3DXAnimationController* pAnimationController, ID3DXSaveUserData* pUserDataSaver);

	/// <summary>
	/// pAlloc's callbacks create every frame and mesh container while loading. The same allocator
	/// must later be passed to D3DXFrameDestroy, since it is the one that knows how to free them.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadMeshHierarchyFromXW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadMeshHierarchyFromXW(char* Filename, uint MeshOptions, IDirect3DDevice9* pD3DDevice, ID3DXAllocateHierarchy* pAlloc, ID3DXLoadUserData* pUserDataLoader, _D3DXFRAME** ppFrameHierarchy, ID3DXAnimationController** ppAnimController);

	/// <summary>
	/// In-memory counterpart of D3DXLoadMeshHierarchyFromXW, reading SizeOfMemory bytes from
	/// Memory.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXLoadMeshHierarchyFromXInMemory", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXLoadMeshHierarchyFromXInMemory(void* Memory, uint SizeOfMemory, uint MeshOptions, IDirect3DDevice9* pD3DDevice, ID3DXAllocateHierarchy* pAlloc, ID3DXLoadUserData* pUserDataLoader, _D3DXFRAME** ppFrameHierarchy, ID3DXAnimationController** ppAnimController);

	/// <summary>
	/// Counts the frames in the hierarchy that have names.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFrameNumNamedMatrices", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint D3DXFrameNumNamedMatrices(_D3DXFRAME* pFrameRoot);

	/// <summary>
	/// Frees the whole hierarchy through pAlloc. Frame pointers into it are invalid after the call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFrameDestroy", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFrameDestroy(_D3DXFRAME* pFrameRoot, ID3DXAllocateHierarchy* pAlloc);

	/// <summary>
	/// Computes one bounding sphere around all meshes in the hierarchy.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFrameCalculateBoundingSphere", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXFrameCalculateBoundingSphere(_D3DXFRAME* pFrameRoot, D3DXVECTOR3* pObjectCenter, float* pObjectRadius);

	/// <summary>
	/// Searches the hierarchy for the frame named by a narrow string and returns null when none
	/// matches.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFrameFind", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern _D3DXFRAME* D3DXFrameFind(_D3DXFRAME* pFrameRoot, sbyte* Name);

	/// <summary>
	/// Creates an animation set from compressed data, with NumCallbackKeys callback keys.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateCompressedAnimationSet", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateCompressedAnimationSet(sbyte* pName, double TicksPerSecond, _D3DXPLAYBACK_TYPE Playback, ID3DXBuffer* pCompressedData, uint NumCallbackKeys, _D3DXKEY_CALLBACK* pCallbackKeys, ID3DXCompressedAnimationSet** ppAnimationSet);

	/// <summary>
	/// Creates an empty keyframed animation set with room for NumAnimations animations. Playback
	/// chooses how time past the end is handled.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXCreateKeyframedAnimationSet", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXCreateKeyframedAnimationSet(sbyte* pName, double TicksPerSecond, _D3DXPLAYBACK_TYPE Playback, uint NumAnimations, uint NumCallbackKeys, _D3DXKEY_CALLBACK* pCallbackKeys, ID3DXKeyframedAnimationSet** ppAnimSet);

	/// <summary>
	/// Returns the object directly, not an HRESULT, and returns null on failure. SDKVersion must be
	/// the SDK version constant from the headers.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "Direct3DCreate9", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern IDirect3D9* Direct3DCreate9(uint SDKVersion);

	/// <summary>
	/// Returns an HRESULT and writes the Ex object to *direct3D. It fails where the Ex interface is
	/// unavailable, so a caller can fall back to Direct3DCreate9.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "Direct3DCreate9Ex", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int Direct3DCreate9Ex(uint SDKVersion, IDirect3D9Ex** direct3D);

	/// <summary>
	/// dwStride is the byte distance between successive positions. For vertices holding position,
	/// normal and a 2D texture coordinate it is 12 + 12 + 8 = 32.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeBoundingBox", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeBoundingBox(D3DXVECTOR3* pFirstPosition, uint NumVertices, uint dwStride, D3DXVECTOR3* pMin, D3DXVECTOR3* pMax);

	/// <summary>
	/// Computes a bounding sphere over the positions, with the same stride rule as
	/// D3DXComputeBoundingBox.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXComputeBoundingSphere", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXComputeBoundingSphere(D3DXVECTOR3* pFirstPosition, uint NumVertices, uint dwStride, D3DXVECTOR3* pCenter, float* pRadius);

	/// <summary>
	/// Transforms n vectors by the matrix while ignoring translation, as suits normals. Both
	/// strides are byte distances, and the result is pOut.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXVec3TransformNormalArray", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXVECTOR3* D3DXVec3TransformNormalArray(D3DXVECTOR3* pOut, uint OutStride, D3DXVECTOR3* pV, uint VStride, D3DXMATRIX* pM, uint n);

	/// <summary>
	/// Transforms n points by the matrix, then divides x, y and z by the resulting w.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXVec3TransformCoordArray", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXVECTOR3* D3DXVec3TransformCoordArray(D3DXVECTOR3* pOut, uint OutStride, D3DXVECTOR3* pV, uint VStride, D3DXMATRIX* pM, uint n);

	/// <summary>
	/// Transforms n vectors as (x, y, z, 1) into four-component results without dividing by w.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXVec3TransformArray", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXVECTOR4* D3DXVec3TransformArray(D3DXVECTOR4* pOut, uint OutStride, D3DXVECTOR3* pV, uint VStride, D3DXMATRIX* pM, uint n);

	/// <summary>
	/// Builds a right-handed off-centre perspective projection from the view-volume bounds l, r, b,
	/// t at the near plane and from zn and zf. Like every matrix helper here, it returns pOut so
	/// calls can be chained.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveOffCenterRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveOffCenterRH(D3DXMATRIX* pOut, float l, float r, float b, float t, float zn, float zf);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixPerspectiveOffCenterRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveOffCenterLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveOffCenterLH(D3DXMATRIX* pOut, float l, float r, float b, float t, float zn, float zf);

	/// <summary>
	/// fovy is the vertical field of view in radians and Aspect is width divided by height, for
	/// example 1280 / 720 ≈ 1.78.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveFovRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveFovRH(D3DXMATRIX* pOut, float fovy, float Aspect, float zn, float zf);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixPerspectiveFovRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveFovLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveFovLH(D3DXMATRIX* pOut, float fovy, float Aspect, float zn, float zf);

	/// <summary>
	/// Builds a right-handed perspective projection from the view-volume width and height at the
	/// near plane.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveRH(D3DXMATRIX* pOut, float w, float h, float zn, float zf);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixPerspectiveRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixPerspectiveLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixPerspectiveLH(D3DXMATRIX* pOut, float w, float h, float zn, float zf);

	/// <summary>
	/// Builds a right-handed off-centre orthographic projection, where distance does not shrink
	/// objects.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixOrthoOffCenterRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixOrthoOffCenterRH(D3DXMATRIX* pOut, float l, float r, float b, float t, float zn, float zf);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixOrthoOffCenterRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixOrthoOffCenterLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixOrthoOffCenterLH(D3DXMATRIX* pOut, float l, float r, float b, float t, float zn, float zf);

	/// <summary>
	/// Builds a right-handed orthographic projection of width w and height h centred on the view
	/// axis.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixOrthoRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixOrthoRH(D3DXMATRIX* pOut, float w, float h, float zn, float zf);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixOrthoRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixOrthoLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixOrthoLH(D3DXMATRIX* pOut, float w, float h, float zn, float zf);

	/// <summary>
	/// Builds a right-handed view matrix looking from pEye toward pAt. pUp must not be parallel to
	/// that direction, or the axes cannot be formed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixLookAtRH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixLookAtRH(D3DXMATRIX* pOut, D3DXVECTOR3* pEye, D3DXVECTOR3* pAt, D3DXVECTOR3* pUp);

	/// <summary>
	/// Left-handed counterpart of D3DXMatrixLookAtRH.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixLookAtLH", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixLookAtLH(D3DXMATRIX* pOut, D3DXVECTOR3* pEye, D3DXVECTOR3* pAt, D3DXVECTOR3* pUp);

	/// <summary>
	/// Builds a 2D transform by scaling around pScalingCenter along an axis turned by
	/// ScalingRotation, rotating around pRotationCenter, then translating. Null pointers skip their
	/// step.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixTransformation2D", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixTransformation2D(D3DXMATRIX* pOut, D3DXVECTOR2* pScalingCenter, float ScalingRotation, D3DXVECTOR2* pScaling, D3DXVECTOR2* pRotationCenter, float Rotation, D3DXVECTOR2* pTranslation);

	/// <summary>
	/// 3D counterpart of D3DXMatrixTransformation2D, using quaternions for both rotations.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixTransformation", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixTransformation(D3DXMATRIX* pOut, D3DXVECTOR3* pScalingCenter, D3DXQUATERNION* pScalingRotation, D3DXVECTOR3* pScaling, D3DXVECTOR3* pRotationCenter, D3DXQUATERNION* pRotation, D3DXVECTOR3* pTranslation);

	/// <summary>
	/// Builds uniform Scaling, rotation around pRotationCenter and translation in 2D.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixAffineTransformation2D", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixAffineTransformation2D(D3DXMATRIX* pOut, float Scaling, D3DXVECTOR2* pRotationCenter, float Rotation, D3DXVECTOR2* pTranslation);

	/// <summary>
	/// 3D counterpart of D3DXMatrixAffineTransformation2D, with a quaternion rotation.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixAffineTransformation", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixAffineTransformation(D3DXMATRIX* pOut, float Scaling, D3DXVECTOR3* pRotationCenter, D3DXQUATERNION* pRotation, D3DXVECTOR3* pTranslation);

	/// <summary>
	/// Writes pM1 times pM2 to pOut. With D3DX row vectors the result applies pM1 first, then pM2.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixMultiply", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixMultiply(D3DXMATRIX* pOut, D3DXMATRIX* pM1, D3DXMATRIX* pM2);

	/// <summary>
	/// Splits a matrix into scale, rotation quaternion and translation. It returns a failing
	/// HRESULT when the matrix cannot be decomposed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixDecompose", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXMatrixDecompose(D3DXVECTOR3* pOutScale, D3DXQUATERNION* pOutRotation, D3DXVECTOR3* pOutTranslation, D3DXMATRIX* pM);

	/// <summary>
	/// Returns null instead of pOut when the matrix has no inverse. pDeterminant may be null when
	/// the determinant is not needed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXMatrixInverse", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXMATRIX* D3DXMatrixInverse(D3DXMATRIX* pOut, float* pDeterminant, D3DXMATRIX* pM);

	/// <summary>
	/// Takes four consecutive rotation keys and computes the control quaternions A, B and C that
	/// D3DXQuaternionSquad needs. It must run before each squad interpolation between pQ1 and pQ2.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionSquadSetup", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void D3DXQuaternionSquadSetup(D3DXQUATERNION* pAOut, D3DXQUATERNION* pBOut, D3DXQUATERNION* pCOut, D3DXQUATERNION* pQ0, D3DXQUATERNION* pQ1, D3DXQUATERNION* pQ2, D3DXQUATERNION* pQ3);

	/// <summary>
	/// Interpolates smoothly from pQ1 at t = 0 to C at t = 1, using A, B and C from
	/// D3DXQuaternionSquadSetup.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionSquad", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXQUATERNION* D3DXQuaternionSquad(D3DXQUATERNION* pOut, D3DXQUATERNION* pQ1, D3DXQUATERNION* pA, D3DXQUATERNION* pB, D3DXQUATERNION* pC, float t);

	/// <summary>
	/// Computes the natural logarithm of a unit quaternion.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionLn", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXQUATERNION* D3DXQuaternionLn(D3DXQUATERNION* pOut, D3DXQUATERNION* pQ);

	/// <summary>
	/// Computes the exponential of a pure quaternion (w = 0); it is the inverse of
	/// D3DXQuaternionLn.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionExp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXQUATERNION* D3DXQuaternionExp(D3DXQUATERNION* pOut, D3DXQUATERNION* pQ);

	/// <summary>
	/// Blends three rotations by spherical interpolation. f = 1 and g = 0 yields pQ2, and f = 0 and
	/// g = 1 yields pQ3.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionBaryCentric", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXQUATERNION* D3DXQuaternionBaryCentric(D3DXQUATERNION* pOut, D3DXQUATERNION* pQ1, D3DXQUATERNION* pQ2, D3DXQUATERNION* pQ3, float f, float g);

	/// <summary>
	/// Splits a quaternion into a rotation axis and an angle in radians.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXQuaternionToAxisAngle", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void D3DXQuaternionToAxisAngle(D3DXQUATERNION* pQ, D3DXVECTOR3* pAxis, float* pAngle);

	/// <summary>
	/// Returns nonzero when the ray hits the triangle. The hit point is p0 + U(p1 − p0) + V(p2 −
	/// p0), and pDist gives the distance along the ray.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXIntersectTri", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXIntersectTri(D3DXVECTOR3* p0, D3DXVECTOR3* p1, D3DXVECTOR3* p2, D3DXVECTOR3* pRayPos, D3DXVECTOR3* pRayDir, float* pU, float* pV, float* pDist);

	/// <summary>
	/// Returns the point where the line through pV1 and pV2 crosses the plane, or null when the
	/// line is parallel to it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXPlaneIntersectLine", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXVECTOR3* D3DXPlaneIntersectLine(D3DXVECTOR3* pOut, D3DXPLANE* pP, D3DXVECTOR3* pV1, D3DXVECTOR3* pV2);

	/// <summary>
	/// Converts n half-precision values to 32-bit floats in pOut and returns pOut.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFloat16To32Array", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float* D3DXFloat16To32Array(float* pOut, D3DXFLOAT16* pIn, uint n);

	/// <summary>
	/// Converts n floats to half precision. Values beyond the half range cannot be represented
	/// exactly.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXFloat32To16Array", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern D3DXFLOAT16* D3DXFloat32To16Array(D3DXFLOAT16* pOut, float* pIn, uint n);

	/// <summary>
	/// Projects the cube map's colours into spherical-harmonic coefficients. Each output array
	/// needs order × order floats, so order 3 needs 9.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHProjectCubeMap", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSHProjectCubeMap(uint order, IDirect3DCubeTexture9* pCubeMap, float* pROut, float* pGOut, float* pBOut);

	/// <summary>
	/// Evaluates a light that blends Top and Bottom colours over the hemisphere around pDir. The
	/// colours are passed by value, and the outputs receive order × order coefficients per channel.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHEvalHemisphereLight", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSHEvalHemisphereLight(uint order, D3DXVECTOR3* pDir, D3DXCOLOR Top, D3DXCOLOR Bottom, float* pROut, float* pGOut, float* pBOut);

	/// <summary>
	/// Evaluates a spherical light of the given Radius in direction pDir. The three floats passed
	/// by value are its colour intensities, and the three arrays receive coefficients.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHEvalSphericalLight", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSHEvalSphericalLight(uint order, D3DXVECTOR3* pDir, float Radius, float ROut, float GOut, float BOut, float* pROut, float* pGOut, float* pBOut);

	/// <summary>
	/// Evaluates a directional light with colour RIn, GIn and BIn into order × order coefficients
	/// per channel.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHEvalDirectionalLight", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSHEvalDirectionalLight(uint order, D3DXVECTOR3* pDir, float RIn, float GIn, float BIn, float* pROut, float* pGOut, float* pBOut);

	/// <summary>
	/// Evaluates a cone light of angular Radius around pDir with colour RIn, GIn and BIn.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHEvalConeLight", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int D3DXSHEvalConeLight(uint order, D3DXVECTOR3* pDir, float Radius, float RIn, float GIn, float BIn, float* pROut, float* pGOut, float* pBOut);

	/// <summary>
	/// Evaluates the spherical-harmonic basis in direction pDir into order × order floats at pOut.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHEvalDirection", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float* D3DXSHEvalDirection(float* pOut, uint order, D3DXVECTOR3* pDir);

	/// <summary>
	/// Returns the sum of products of the first Order × Order coefficients of pA and pB.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHDot", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float D3DXSHDot(uint Order, float* pA, float* pB);

	/// <summary>
	/// Multiplies each of the Order × Order coefficients of pIn by Scale into pOut.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHScale", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float* D3DXSHScale(float* pOut, uint Order, float* pIn, float Scale);

	/// <summary>
	/// Rotates the coefficients around the z axis by Angle radians.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHRotateZ", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float* D3DXSHRotateZ(float* pOut, uint order, float Angle, float* pIn);

	/// <summary>
	/// Rotates the coefficients by the rotation part of the matrix.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "D3DXSHRotate", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern float* D3DXSHRotate(float* pOut, uint order, D3DXMATRIX* pMatrix, float* pIn);

	/// <summary>
	/// Unlike GetMessage, it returns at once: nonzero when a message was available, 0 otherwise. A
	/// null window and both filters 0 take any message for the thread, and removeMessage decides
	/// whether the message leaves the queue.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "PeekMessageW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int PeekMessageW(tagMSG* message, HWND__* window, uint filterMin, uint filterMax, uint removeMessage);

	/// <summary>
	/// Passes tagPOINT by value. flags chooses what happens when no monitor contains the point:
	/// return null, the nearest monitor or the primary one.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "MonitorFromPoint", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HMONITOR__* MonitorFromPoint(tagPOINT point, uint flags);

	/// <summary>
	/// Returns the monitor with the largest overlap with the rectangle. flags covers the case of no
	/// overlap in the same way as MonitorFromPoint.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "MonitorFromRect", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HMONITOR__* MonitorFromRect(tagRECT* rect, uint flags);

	/// <summary>
	/// Returns the monitor holding the largest part of the window, with the same flags fallback as
	/// MonitorFromPoint.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "MonitorFromWindow", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HMONITOR__* MonitorFromWindow(HWND__* window, uint flags);

	/// <summary>
	/// Returns the device capability selected by index, such as horizontal logical pixels per inch,
	/// which is 96 at standard scaling.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetDeviceCaps", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetDeviceCaps(HDC__* hdc, int index);

	/// <summary>
	/// Creates a DC for a named driver and device, with optional initial settings in pdm. It must
	/// be freed with DeleteDC.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "CreateDCW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern HDC__* CreateDCW(char* pwszDriver, char* pwszDevice, char* pszPort, _devicemodeW* pdm);

	/// <summary>
	/// The cbSize member of lpmi must be set to the structure's size before the call, or it fails.
	/// On success the structure gives the monitor's full and work-area rectangles.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "GetMonitorInfoW", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetMonitorInfoW(HMONITOR__* monitor, tagMONITORINFO* lpmi);

	/// <summary>
	/// Returns sqrt(x² + y²) without overflowing on the intermediate squares, so _hypot(3, 4) is 5
	/// and very large inputs such as 1e200 still give a finite result.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "_hypot", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern double _hypot(double x, double y);

	/// <summary>
	/// Copies from source to destination, with Cdecl. Both are raw addresses of native storage.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__ExceptionPtrCopy", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void __ExceptionPtrCopy(void* destination, void* source);

	/// <summary>
	/// Has no DllImport and is marked Unmanaged, so its body is native code. It takes no arguments
	/// and returns a void*.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Reports a CRT runtime error numbered r and ends the process, so it does not return to the
	/// caller.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "_amsg_exit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void _amsg_exit(int r);

	/// <summary>
	/// Sets up the CRT buffer-overrun cookie. Protected functions save the cookie on entry and
	/// check it on return, so changing it while such a function is active would make its check
	/// fail.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Suspends the calling thread for at least the given number of milliseconds. A value of 0
	/// gives up only the rest of the current time slice.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void Sleep(uint milliseconds);

	/// <summary>
	/// Runs registered exit handlers and flushes streams, then returns without ending the process,
	/// unlike exit.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void _cexit();

	/// <summary>
	/// Takes exception pointers and returns a structured-exception filter code: 1 runs the handler,
	/// 0 continues the search and −1 resumes execution.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	/// <summary>
	/// Calls the current terminate handler, which by default aborts the process. It never returns
	/// to the caller.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("payne.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	internal static extern void terminate();
}
