/*
 * Declares the state that the partial MainForm's other pieces share, so a method in one piece sees
 * what another wrote. Some fields are also reached under a second name that holds no storage of
 * its own: batchEncoding and textEncoding return all, extractThread reads and writes ami, and
 * extendedMode in the lists piece wraps awd. Renaming or retyping a field here means changing
 * every such alias with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// The fields of MainForm that its pieces read and write; their starting values are set in the constructor.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// awd among these is the flag that extendedMode reads and sets: a game confirmed with MENU
    /// opens its page instead of starting.
    /// </summary>
    private bool akz, alg, ali, alj, als, alv, alz, amg, amh, amu, anf, anh, anv, aof, aoi, aop, aoq, aor, aou, aov, aow, aph,
        aqd, asi, asj, asl, asm, asn, asq, atb, atg, atj, atp, atq, aue, auf, aui, auj, aur, awd, awe, awf, awg, awt, ayj, ayk,
        ayl, ayy, azb, aze, azg, azh, azi, azj, azl, azm, azo, azq, azr, azs, backgroundVideoDisabled, bau, baw, bbu, bbv,
        bdp, bea, ebookOpen, ffmpegChecked, ffmpegFound, lastGameEnabled, mediaRefreshBlocked, mouseDown,
        rebuildingList, showAllEmulators, startRequested, suppressFocusExit, videoSuppressed, windowHidden;
    private int alb, alh, alq, alr, alt, ama, amc, amd, amz, ana, anb, anc, ane, ang, ank, anp, anu, anw, aok, apd, ape, aqs, ase,
        asp, ast, asu, asv, asw, asx, asy, asz, ata, ate, atf, ath, ati, atr, atw, auu, auv, axf, axh, axj, axk, axl, axn, axo,
        axq, azd, azf, azk, azt, azu, azy, azz, baa, bab, bac, barAlpha, bad, bae, baf, bas, bat, bbb, bbc, bbf, bbl,
        clickEffectState, cornerTapCount, ebookPageCount, ebookViewMode, firstLoadedPage, firstVisiblePage, keyboardColumn,
        keyboardRow, lastClickTick, lastOverlayTick, lastVisiblePage, pageIndex, previousFirstPage;
    private byte axx;
    private double alo, alp, animationTime, aoj, aso, ass, axe, clickEffectProgress;
    private float drawOffset, firstPageRemaining, scrollPosition;
    private string ale, amb, ann, aog, aoh, aot, api, apj, apk, apl, apm, apn, apo, app, atv, atx, aud, aug, auh, auk, aus, awb,
        awc, axi, axp, aym, azp, azv, azw, azx, bag, bah, bai, baj, bal, bam, ban, bao, bap, baq, bar, bbn, bbt, bel, bem,
        LastMovieTitle, mediaError, overlayDetail, overlayFooter, overlayProgressText, overlayTitle, pendingCommand,
        YouTubeApiKey;
    private string[] ask;
    private float[] bck;
    private object ald, alw, alx, anj, anm, anq, aoz, apa, asg, avh, avi, avj, avl, avm, avn, avo, avp, awn, awo, awp, awq, awr,
        axm, bbw, bcj, bcs, bct, bcu, bcv, bep;
    private ArrayList aoy, ash, atn, ato, avq, bbh, bcw, bcx, bcy, bcz, bda;
    /// <summary>
    /// ebookPages is the only collection created at its declaration, so it is never null once the
    /// form exists; the other ArrayList fields stay null until something assigns them.
    /// </summary>
    private ArrayList ebookPages = new ArrayList();
    private Rectangle alu, amm, amn, ant, aoe, aol, aom, aon, aoo;
    private Rectangle[] anx, any, anz, aoa, aob, aoc, aod;
    private RectangleF atc, atd, bbp, bbq, destRect, sourceRect;
    private Point clickPoint;
    private ActivityLogger aza;
    private AppOptions ayz;
    private Dictionary<string, string> bej;
    private Encoding all;
    // The batch files are written in the one encoding the constructor sets (all).
    private Encoding batchEncoding => all;
    /// <summary>
    /// Returns the same object as batchEncoding, so text files and batch files always share one
    /// encoding; changing all changes both.
    /// </summary>
    private Encoding textEncoding => all;
    private FormWindowState amf, restoreWindowState;
    private Painter Painter;
    private PowerModeChangedEventHandler aly;
    private Process aut, ayi;
    private ProcessPriorityClass apg;
    private ResourceIndex ats, att, atu;
    private ShortcutFile aos;
    private StreamReader listReader;
    /// <summary>
    /// ami is also reached as extractThread; assigning through either name replaces the thread seen
    /// by the other.
    /// </summary>
    private Thread ami, amj, amv, amy, ani, ans, atk, atl, atm, aul, axg, azn, launchThread, mediaLoaderThread,
        workerThread;
    // The viewer's name for the page maker thread.
    private Thread extractThread { get => ami; set => ami = value; }
    /// <summary>
    /// Static, so bdb and bdc are shared by every MainForm instance rather than held per form.
    /// </summary>
    private static UIntPtr bdb, bdc;
    private fb avk;
    private fd aws;
}
