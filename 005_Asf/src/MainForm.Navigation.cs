/*
 * Moves a selection across a grid of catalog entries in response to named input keys, draws one
 * rotating mesh with Direct3D 9, and opens a document file for conversion. HandleNavigationInput
 * reads InputKeys.bf and changes AppState.ny and AppState.mx in steps of bw.cht() entries per row
 * and bw.chs() rows per page. Around each move it calls MarkPageChanged and
 * UpdateCursorVisibility, and it reports scrolling through bw.e(), bw.f() or bw.h(). RenderFrame
 * checks several vetoes, then runs UpdateTransforms, SetupLighting and DrawMeshSubsets inside one
 * scene. OpenArchive plays out over repeated calls while PageTimer.w falls, then resolves the file
 * name and hands text or PDF input to nm and nr. Much of the shared state lives in static holders
 * such as AppState, PageTimer, EffectPlayer and DeviceContext.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using SlimDX;
using SlimDX.Direct3D9;

public partial class MainForm : System.Windows.Forms.Form
{

    /// <summary>
    /// Acts on InputKeys.bf only when AppState.bw exists, AppState.pf is 2 and PageTimer.w has
    /// reached 1.0; otherwise the key is ignored. Each branch below tests bf against one name, so a
    /// single call applies at most one movement.
    /// </summary>
    private void HandleNavigationInput()
    {
        if (AppState.bw != null && AppState.pf == 2 && !(PageTimer.w < 1.0))
        {
            // When the AppState.pi flag is set, it is cleared on the next key; if that key is DOWN
            // it is dropped, and any other key goes on to be handled normally.
            if (AppState.pi)
            {
                AppState.pi = false;
                if (OptionStore.a(InputKeys.bf, "DOWN", false) == 0)
                {
                    return;
                }
            }
            // AppState.nl is recomputed on every call as one past the number of cells in a full
            // page: with cht() 4 and chs() 3 it becomes 13.
            AppState.nl = AppState.bw.chs() * AppState.bw.cht() + 1;
            // Both indices are raised to at least 1 before any arithmetic below, because every
            // move treats 1 as the first entry.
            if (AppState.ny < 1)
            {
                AppState.ny = 1;
            }
            if (AppState.mx < 1)
            {
                AppState.mx = 1;
            }
            // ENTER sets AppState.lz, plays EffectPlayer.l and returns at once, so no movement is
            // applied on the same call.
            if (OptionStore.a(InputKeys.bf, "ENTER", false) == 0)
            {
                AppState.lz = true;
                EffectPlayer.a(ref EffectPlayer.l);
                return;
            }

            // Letter jumps are skipped when AppState.mn is 10 or AppState.si is one of the listed
            // values.
            if (AppState.mn != 10 & AppState.si != 30 & AppState.si != 1170 & AppState.si != 45 & AppState.si != 8 & AppState.si != 7 & AppState.si != 29 & AppState.si != 60)
            {
                // They also require entry 1 of ItemCatalog.i to carry a non-empty d value.
                if (OptionStore.a(ItemCatalog.i[1].d, "", false) != 0)
                {

                    // ALPHAPAGEDOWN compares keys built as
                    // TextHelper.s(TextHelper.ah(TextHelper.ao(e, 1, 1))) and jumps forward to the
                    // next group of entries that have a higher key than entry ny.
                    if (OptionStore.a(InputKeys.bf, "ALPHAPAGEDOWN", false) == 0)
                    {
                        // When the key is at or above that of "z", no higher group can exist, so
                        // the else branch jumps straight to entry nw.
                        if (TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1))) < TextHelper.s("z"))
                        {
                            string letter;
                            // A key below that of "a" is replaced by the code just under "a", so
                            // the scan lands on the first entry keyed "a" or higher.
                            if (TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1))) < TextHelper.s("a"))
                            {
                                letter = TextHelper.v(TextHelper.s("a") - 1);
                            }
                            else
                            {
                                letter = TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1));
                            }
                            // The scan runs from entry 1 up to TextHelper.bi(ItemCatalog.i) and
                            // stops at the first entry with an empty e. If no higher key is found
                            // before that point, nothing changes.
                            int count = TextHelper.bi(ItemCatalog.i);
                            int i = 1;
                            while (i <= count)
                            {
                                if (OptionStore.a(ItemCatalog.i[i].e, "", false) == 0)
                                {
                                    break;
                                }
                                // The first entry with a strictly greater key wins. With keys a,
                                // a, b, c and ny on the second a, letter is a, so entry 3 is
                                // chosen.
                                if (TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[i].e, 1, 1))) >= TextHelper.s(letter) + 1)
                                {
                                    // MarkPageChanged runs before ny is reassigned, so AppState.nz
                                    // records the index from before the jump.
                                    AppState.mx = i;
                                    UpdateCursorVisibility();
                                    MarkPageChanged();
                                    AppState.ny = i;
                                    // When the target lies beyond the first full page, mx steps
                                    // down until mx - 1 is a multiple of cht(), which aligns it to
                                    // the start of its row. With cht() 4, mx 23 becomes 21 because
                                    // 20 / 4 is whole. Reaching mx 1 also stops the loop.
                                    if (AppState.mx > AppState.bw.cht() * AppState.bw.chs())
                                    {
                                        if (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & Convert.ToInt32(AppState.mx - 1.0 / AppState.bw.cht()) > 0)
                                        {
                                            while (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & !(AppState.mx == 1))
                                            {
                                                AppState.mx -= 1;
                                            }
                                        }
                                    }

                                    // bw.h() follows each move that reassigns mx outright or
                                    // shifts it by a whole page; single-row scrolls report through
                                    // bw.e() or bw.f() instead.
                                    AppState.bw.h();
                                    break;
                                }
                                i++;
                            }
                        }
                        else if (AppState.mx != AppState.nw || AppState.ny != AppState.nw)
                        {
                            // When the key is at or past that of "z", the selection goes to entry
                            // nw unless both indices are already there, and mx gets the same row
                            // alignment as above.
                            UpdateCursorVisibility();
                            MarkPageChanged();
                            AppState.mx = AppState.nw;
                            AppState.ny = AppState.nw;
                            if (AppState.mx > AppState.bw.cht() * AppState.bw.chs())
                            {
                                if (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & Convert.ToInt32(AppState.mx - 1.0 / AppState.bw.cht()) > 0)
                                {
                                    while (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & !(AppState.mx == 1))
                                    {
                                        AppState.mx -= 1;
                                    }
                                }
                            }

                            AppState.bw.h();
                        }
                    }

                    // ALPHAPAGEUP moves to the start of the current letter group when ny is not
                    // already its first entry, and otherwise to the start of the preceding group.
                    if (OptionStore.a(InputKeys.bf, "ALPHAPAGEUP", false) == 0)
                    {
                        // The move needs a key above that of "a", or a previous entry keyed "a";
                        // otherwise the else branch returns to entry 1.
                        if (TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1))) > TextHelper.s("a") || OptionStore.a(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny - 1].e, 1, 1)), "a", false) == 0)
                        {
                            string letter;
                            // When entry ny shares its key with the previous entry, letter is
                            // raised by one code so the scan below accepts the current group
                            // itself; otherwise the scan accepts only earlier groups. With keys a,
                            // a, b, b, c, ny 4 gives letter c and moves to entry 3, while ny 3
                            // gives letter b and moves to entry 1.
                            if (OptionStore.a(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1)), TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny - 1].e, 1, 1)), false) == 0)
                            {
                                letter = TextHelper.v(TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1))) + 1);
                            }
                            else
                            {
                                letter = TextHelper.ah(TextHelper.ao(ItemCatalog.i[AppState.ny].e, 1, 1));
                            }
                            bool found = false;
                            // The outer loop scans downward from the last entry for the highest
                            // non-empty entry whose key is at most the code of letter minus one.
                            int i = TextHelper.bi(ItemCatalog.i);
                            while (i >= 1)
                            {
                                if (OptionStore.a(ItemCatalog.i[i].e, "", false) != 0 && TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[i].e, 1, 1))) <= TextHelper.s(letter) - 1)
                                {
                                    // The inner loop then takes the lowest index that has the same
                                    // key. That index is the first entry of the group only when
                                    // equal keys are stored next to each other.
                                    int count = TextHelper.bi(ItemCatalog.i);
                                    int j = 1;
                                    while (j <= count)
                                    {
                                        if (TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[i].e, 1, 1))) == TextHelper.s(TextHelper.ah(TextHelper.ao(ItemCatalog.i[j].e, 1, 1))))
                                        {
                                            UpdateCursorVisibility();
                                            MarkPageChanged();
                                            AppState.mx = j;
                                            AppState.ny = j;
                                            found = true;
                                            // Unlike the downward jump, alignment is skipped when
                                            // the target is entry nw.
                                            if (AppState.mx > AppState.bw.cht() * AppState.bw.chs() && AppState.ny != AppState.nw)
                                            {
                                                if (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & Convert.ToInt32(AppState.mx - 1.0 / AppState.bw.cht()) > 0)
                                                {
                                                    while (!(Convert.ToInt32((double)(AppState.mx - 1) / AppState.bw.cht()) == (double)(AppState.mx - 1) / AppState.bw.cht()) & !(AppState.mx == 1))
                                                    {
                                                        AppState.mx -= 1;
                                                    }
                                                }
                                            }

                                            AppState.bw.h();
                                            break;
                                        }
                                        j++;
                                    }
                                }
                                // found ends the outer scan once the inner loop has moved the
                                // selection, so at most one jump happens.
                                if (found)
                                {
                                    break;
                                }
                                i += -1;
                            }
                        }
                        else if (AppState.mx != 1 || AppState.ny != 1)
                        {
                            // When there is no earlier group, the selection returns to entry 1
                            // with mx also 1; nothing is called when both are already 1.
                            UpdateCursorVisibility();
                            MarkPageChanged();
                            AppState.mx = 1;
                            AppState.ny = 1;
                            AppState.bw.h();
                        }
                    }
                }
            }

            // RIGHT refreshes the cursor even when no move is possible. It steps ny by one only
            // while GetRowOffset() is below cht() and ny + 1 stays within nw, so it never wraps
            // onto the next row.
            if (OptionStore.a(InputKeys.bf, "RIGHT", false) == 0)
            {
                UpdateCursorVisibility();
                if (GetRowOffset() < AppState.bw.cht() && AppState.ny + 1 <= AppState.nw)
                {
                    MarkPageChanged();
                    AppState.ny += 1;
                }
            }
            else if (OptionStore.a(InputKeys.bf, "LEFT", false) == 0)
            {
                // LEFT mirrors RIGHT: it needs GetRowOffset() above 1 and ny above 1, and it
                // refreshes the cursor only when it moves.
                if (GetRowOffset() > 1 && AppState.ny > 1)
                {
                    MarkPageChanged();
                    UpdateCursorVisibility();
                    AppState.ny -= 1;
                }
            }
            else
            {
                // MOUSEUP scrolls mx and ny back together by one row of cht() entries, but only
                // when mx stays at 1 or more, and reports the scroll through bw.f().
                if (OptionStore.a(InputKeys.bf, "MOUSEUP", false) == 0 && AppState.mx - AppState.bw.cht() >= 1)
                {
                    MarkPageChanged();
                    AppState.mx -= AppState.bw.cht();
                    AppState.ny -= AppState.bw.cht();
                    UpdateCursorVisibility();
                    AppState.bw.f();
                }
                // MOUSEDOWN scrolls both indices forward by one row while mx plus cht() stays
                // within nw, and clamps ny to nw.
                if (OptionStore.a(InputKeys.bf, "MOUSEDOWN", false) == 0)
                {
                    if (AppState.mx + AppState.bw.cht() <= AppState.nw)
                    {
                        MarkPageChanged();
                        AppState.mx += AppState.bw.cht();
                        AppState.ny += AppState.bw.cht();
                        if (AppState.ny > AppState.nw)
                        {
                            AppState.ny = AppState.nw;
                        }
                        UpdateCursorVisibility();
                        AppState.bw.e();
                    }
                    else if (AppState.ny < AppState.nw && AppState.nw - AppState.ny + GetRowOffset() > AppState.bw.cht())
                    {
                        // When a full row no longer fits but a partial last row exists, the test
                        // nw - ny + GetRowOffset() > cht() detects it. With cht() 4, nw 10, ny 7
                        // and offset 3, the value 10 - 7 + 3 = 6 exceeds 4, so mx advances one row
                        // and ny lands on entry 10.
                        MarkPageChanged();
                        AppState.mx += AppState.bw.cht() * 1;
                        AppState.ny = AppState.nw;
                        AppState.bw.e();
                        UpdateCursorVisibility();
                    }
                }
                // PAGEDOWN and PAGEDOWNARROW share one branch; the arrow variant differs only in
                // not calling UpdateCursorVisibility.
                if (OptionStore.a(InputKeys.bf, "PAGEDOWN", false) == 0 | OptionStore.a(InputKeys.bf, "PAGEDOWNARROW", false) == 0)
                {
                    if (AppState.ny + AppState.bw.cht() <= AppState.nw)
                    {
                        // Above the last visible row, only ny moves down one row. On the last
                        // visible row, where GetPageNumber() equals chs(), the view scrolls
                        // instead.
                        if (GetPageNumber() != AppState.bw.chs())
                        {
                            MarkPageChanged();
                            AppState.ny += AppState.bw.cht();
                            if (OptionStore.a(InputKeys.bf, "PAGEDOWNARROW", false) != 0)
                            {
                                UpdateCursorVisibility();
                            }
                        }
                        else if (AppState.ny + AppState.bw.cht() * AppState.bw.chs() <= AppState.nw)
                        {
                            // When a whole further page fits, ny and mx both jump by cht() * chs()
                            // and bw.h() reports it; with 4 by 3 that is 12 entries.
                            MarkPageChanged();
                            AppState.ny += AppState.bw.cht() * AppState.bw.chs();
                            AppState.mx += AppState.bw.cht() * AppState.bw.chs();
                            AppState.bw.h();
                            if (OptionStore.a(InputKeys.bf, "PAGEDOWNARROW", false) != 0)
                            {
                                UpdateCursorVisibility();
                            }
                        }
                        else
                        {
                            // When a whole page does not fit, only one row scrolls, and bw.e()
                            // reports it.
                            MarkPageChanged();
                            AppState.ny += AppState.bw.cht();
                            AppState.mx += AppState.bw.cht();
                            AppState.bw.e();
                            if (OptionStore.a(InputKeys.bf, "PAGEDOWNARROW", false) != 0)
                            {
                                UpdateCursorVisibility();
                            }
                        }
                    }
                    else if (AppState.ny < AppState.nw && AppState.nw - AppState.ny + GetRowOffset() > AppState.bw.cht() && GetPageNumber() == AppState.bw.chs())
                    {
                        // From the last visible row, a short final row is reached by scrolling mx
                        // one row and placing ny on entry nw, as MOUSEDOWN does.
                        AppState.mx += AppState.bw.cht() * 1;
                        AppState.bw.e();
                        MarkPageChanged();
                        AppState.ny = AppState.nw;
                        if (OptionStore.a(InputKeys.bf, "PAGEDOWNARROW", false) != 0)
                        {
                            UpdateCursorVisibility();
                        }
                    }
                }
                // DOWN moves ny one row, or to nw when only a partial row remains, and first
                // scrolls mx by one row when on the last visible row. PAGEUP and UP are tested
                // only in the else branch, so they never run together with DOWN.
                if (OptionStore.a(InputKeys.bf, "DOWN", false) == 0)
                {
                    if (AppState.ny + AppState.bw.cht() <= AppState.nw)
                    {
                        if (GetPageNumber() == AppState.bw.chs())
                        {
                            AppState.mx += AppState.bw.cht() * 1;
                            AppState.bw.e();
                        }
                        MarkPageChanged();
                        AppState.ny += AppState.bw.cht();
                        UpdateCursorVisibility();
                    }
                    else if (AppState.ny < AppState.nw && AppState.nw - AppState.ny + GetRowOffset() > AppState.bw.cht())
                    {
                        if (GetPageNumber() == AppState.bw.chs())
                        {
                            AppState.mx += AppState.bw.cht() * 1;
                            AppState.bw.e();
                        }
                        MarkPageChanged();
                        AppState.ny = AppState.nw;
                        UpdateCursorVisibility();
                    }
                }
                else
                {
                    // PAGEUP needs ny beyond the first row. On the top visible row it scrolls by a
                    // full page when ny exceeds cht() * chs(), otherwise by one row; on any other
                    // row only ny moves up one row. This branch does not call MarkPageChanged.
                    if ((OptionStore.a(InputKeys.bf, "PAGEUP", false) == 0 | OptionStore.a(InputKeys.bf, "PAGEUPARROW", false) == 0) && AppState.ny > AppState.bw.cht())
                    {
                        if (GetPageNumber() == 1)
                        {
                            if (AppState.ny > AppState.bw.cht() * AppState.bw.chs())
                            {
                                AppState.mx -= AppState.bw.cht() * AppState.bw.chs();
                                AppState.ny -= AppState.bw.cht() * AppState.bw.chs();
                                AppState.bw.h();
                            }
                            else
                            {
                                AppState.mx -= AppState.bw.cht() * 1;
                                AppState.ny -= AppState.bw.cht() * 1;
                                AppState.bw.f();
                            }
                        }
                        else
                        {
                            AppState.ny -= AppState.bw.cht() * 1;
                        }
                        if (OptionStore.a(InputKeys.bf, "PAGEUPARROW", false) != 0)
                        {
                            UpdateCursorVisibility();
                        }
                    }
                    // UP mirrors DOWN: it needs ny beyond the first row, scrolls mx back one row
                    // through bw.f() when on the top visible row, and changes ny after
                    // MarkPageChanged, so AppState.nz keeps the previous index.
                    if (OptionStore.a(InputKeys.bf, "UP", false) == 0 && AppState.ny > AppState.bw.cht())
                    {
                        if (GetPageNumber() == 1)
                        {
                            AppState.mx -= AppState.bw.cht();
                            AppState.bw.f();
                        }
                        MarkPageChanged();
                        UpdateCursorVisibility();
                        AppState.ny -= AppState.bw.cht();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shared bookkeeping for every move. It plays EffectPlayer.v, sets AppState.oi to 1 for the
    /// listed AppState.si values, restarts PageTimer.aa from PageTimer.bna and zeroes AppState.el.
    /// nz copies ny as it stands at call time, so callers that change ny first store the new index
    /// and callers that change it afterwards store the old one.
    /// </summary>
    private void MarkPageChanged()
    {
        EffectPlayer.a(ref EffectPlayer.v);
        if (AppState.si == 40 || AppState.si == 110 || AppState.si == 410 || AppState.si == 1005 || AppState.si == 111 || AppState.si == 112 || AppState.si == 113 || AppState.si == 114 || AppState.si == 115 || AppState.si == 116 || AppState.si == 117 || AppState.si == 10 || AppState.si == 11 || AppState.si == 12 || AppState.si == 12 || AppState.si == 14 || AppState.si == 15 || AppState.si == 17 || AppState.si == 17 || AppState.si == 601 || AppState.si == 16 || AppState.si == 18 || AppState.si == 2013)
        {
            AppState.oi = 1;
        }
        PageTimer.aa = PageTimer.bna;
        AppState.el = 0.0;
        AppState.nz = AppState.ny;
    }

    /// <summary>
    /// Advances AppState.ml by 0.016 on every call, so the yaw angle grows with the number of
    /// frames drawn rather than with elapsed time. It resets to 0 once it passes 1.6777213E+07.
    /// </summary>
    protected void UpdateTransforms()
    {
        AppState.ml += Convert.ToSingle(0.016);
        if (AppState.ml > 1.6777213E+07f)
        {
            AppState.ml = 0f;
        }
        float pitch = 0f;
        // Only yaw rotates the mesh; pitch and roll stay at 0.
        DeviceContext.e.SetTransform(TransformState.World, Matrix.RotationYawPitchRoll(AppState.ml, pitch, 0f));
        // The camera sits 5.1 units back on the negative z axis, looks at the origin and has y as
        // up. The projection uses a 45-degree field of view (pi / 4), aspect ratio 1 and depth
        // range 1 to 10.
        DeviceContext.e.SetTransform(TransformState.View, Matrix.LookAtLH(new Vector3(0f, 0f, -5.1f), new Vector3(0f, 0f, 0f), new Vector3(0f, 1f, 0f)));
        DeviceContext.e.SetTransform(TransformState.Projection, Matrix.PerspectiveFovLH(0.7853982f, 1f, 1f, 10f));
    }

    /// <summary>
    /// Turns on fixed-function lighting with one white directional light in slot 0, shining along
    /// (-1, -1, 3), and a black ambient term, so faces turned away from the light get no ambient
    /// contribution.
    /// </summary>
    protected void SetupLighting()
    {
        DeviceContext.c.ad().SetRenderState(SharpDX.Direct3D9.RenderState.Lighting, true);
        Light light = default(Light);
        light.Diffuse = (Color4)Color.White;
        light.Specular = (Color4)Color.White;
        light.Type = LightType.Directional;
        light.Direction = new Vector3(-1f, -1f, 3f);
        DeviceContext.e.SetLight(0, light);
        DeviceContext.c.ad().EnableLight(0, true);
        DeviceContext.c.ad().SetRenderState(SharpDX.Direct3D9.RenderState.Ambient, Color.FromArgb(0, 0, 0).ToArgb());
    }

    /// <summary>
    /// Draws the mesh in two passes with blending on. The first pass culls clockwise faces, which
    /// are front faces under Direct3D 9's default winding, so back faces are drawn first without
    /// depth writes. The second pass culls counter-clockwise faces and draws front faces with depth
    /// writes, so they blend over the back. When textures is supplied, it and SceneRenderer.e need
    /// at least as many elements as materials.
    /// </summary>
    protected void DrawMeshSubsets(ref Material[] materials, ref Texture[] textures, ref Mesh mesh)
    {
        DeviceContext.e.VertexFormat = mesh.VertexFormat;
        DeviceContext.e.SetRenderState<SharpDX.Direct3D9.Cull>(RenderState.CullMode, SharpDX.Direct3D9.Cull.Clockwise);
        DeviceContext.e.SetRenderState(RenderState.ZWriteEnable, false);
        DeviceContext.e.SetRenderState(RenderState.AlphaBlendEnable, true);
        if (materials != null)
        {
            int l = materials.Length - 1;
            for (int i = 0; i <= l; i++)
            {
                // In this pass a null textures array still draws every subset, with no texture
                // bound.
                if (textures != null)
                {
                    if (textures[i] is not null)
                    {
                        switch (SceneRenderer.e[i])
                        {
                            case SceneRenderer.TextureKind.a:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;

                            case SceneRenderer.TextureKind.b:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;

                            default:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;
                        }
                    }
                }
                else
                {
                    DeviceContext.e.SetTexture(0, null);
                }
                DeviceContext.e.Material = materials[i];
                mesh.DrawSubset(i);
            }
        }
        DeviceContext.e.SetRenderState<SharpDX.Direct3D9.Cull>(RenderState.CullMode, SharpDX.Direct3D9.Cull.CounterClockwise);
        DeviceContext.e.SetRenderState(RenderState.ZWriteEnable, true);
        if (materials != null)
        {
            int n = materials.Length - 1;
            for (int i = 0; i <= n; i++)
            {
                // In this pass subsets are drawn only when a textures array is supplied, and a
                // null entry unbinds the texture for that subset.
                if (textures != null)
                {
                    if (textures[i] is not null)
                    {
                        switch (SceneRenderer.e[i])
                        {
                            case SceneRenderer.TextureKind.a:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;

                            case SceneRenderer.TextureKind.b:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;

                            default:
                                DeviceContext.e.SetTexture(0, textures[i]);
                                break;
                        }
                    }
                    else
                    {
                        DeviceContext.e.SetTexture(0, null);
                    }
                    DeviceContext.e.Material = materials[i];
                    mesh.DrawSubset(i);
                }
            }
        }
        // Afterwards stage 0 is unbound and blending is disabled, while culling stays
        // counter-clockwise and depth writes stay on for later drawing.
        DeviceContext.e.SetTexture(0, null);
        DeviceContext.e.SetRenderState(RenderState.AlphaBlendEnable, false);
    }

    /// <summary>
    /// Returns true once the scene has been drawn, or when drawing threw but c.bq(SceneRenderer.j)
    /// then succeeded. It returns false when a veto blocks drawing or that restore fails, and any
    /// exception is absorbed here.
    /// </summary>
    private bool RenderFrame()
    {
        try
        {
            if (axo != null & SceneRenderer.i != null & SceneRenderer.g is not null & axo != null)
            {
                // Drawing is allowed when AppState.br is null or no longer alive, or when bp() -
                // AppState.by is under 25; the checks below can only veto it.
                bool canRender = false;
                if (AppState.br == null)
                {
                    canRender = true;
                }
                else if (!AppState.br.IsAlive | bp() - AppState.by < 25)
                {
                    canRender = true;
                }
                // It is vetoed while CacheReference.c is alive, and also while bp() -
                // CacheReference.b is under 10 after c has stopped; a b of 0 turns off that second
                // window.
                if (CacheReference.c != null && CacheReference.b != 0 && bp() - CacheReference.b < 10 & !CacheReference.c.IsAlive)
                {
                    canRender = false;
                }
                if (CacheReference.c != null && CacheReference.c.IsAlive)
                {
                    canRender = false;
                }
                // A null DeviceContext.c, a null ad() device, or a true result from af() or bl()
                // also vetoes drawing.
                if (DeviceContext.c == null)
                {
                    canRender = false;
                }
                if (DeviceContext.c != null)
                {
                    if (DeviceContext.c.ad() is null)
                    {
                        canRender = false;
                    }
                    if (DeviceContext.c.af())
                    {
                        canRender = false;
                    }
                    if (DeviceContext.c.bl())
                    {
                        canRender = false;
                    }
                    if (canRender)
                    {
                        // SceneRenderer.j is filled from c.bp() only once and then reused, so
                        // every later frame hands the same value back to c.bq.
                        if (SceneRenderer.j is null)
                        {
                            SceneRenderer.j = DeviceContext.c.bp();
                        }
                        try
                        {
                            // c.bq switches to axo.bzs, and the frame is cleared to transparent
                            // black with depth 1. It is then drawn between BeginScene and EndScene
                            // in the order transforms, lighting, mesh, after which c.bq receives
                            // SceneRenderer.j again.
                            DeviceContext.c.bq(axo.bzs);
                            DeviceContext.c.ad().Clear(SharpDX.Direct3D9.ClearFlags.Target | SharpDX.Direct3D9.ClearFlags.ZBuffer, new SharpDX.Mathematics.Interop.RawColorBGRA((byte)0, (byte)0, (byte)0, (byte)0), 1f, 0);
                            DeviceContext.c.ad().BeginScene();
                            UpdateTransforms();
                            SetupLighting();
                            DrawMeshSubsets(ref SceneRenderer.h, ref SceneRenderer.i, ref SceneRenderer.g);
                            DeviceContext.c.ad().EndScene();
                            DeviceContext.c.bq(SceneRenderer.j);
                            return true;
                        }
                        catch (Exception)
                        {
                            // On failure EndScene is attempted and its own exception ignored, then
                            // SceneRenderer.j is passed back to c.bq when it exists.
                            try
                            {
                                DeviceContext.c.ad().EndScene();
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                if (SceneRenderer.j is not null)
                                {
                                    DeviceContext.c.bq(SceneRenderer.j);
                                    return true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Picks ProgramFiles(x86) for a 64-bit process (IntPtr.Size 8), or for a 32-bit process on
    /// 64-bit Windows, where WOW64 sets PROCESSOR_ARCHITEW6432; otherwise it picks ProgramFiles.
    /// The result is null when the chosen variable is absent.
    /// </summary>
    public string GetProgramFilesPath()
    {
        string programFiles;
        if (8 == IntPtr.Size || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
        {
            programFiles = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
        }
        else
        {
            programFiles = Environment.GetEnvironmentVariable("ProgramFiles");
        }
        return programFiles;
    }

    /// <summary>
    /// Plays out over repeated calls. The call that finds PageTimer.w at 1.0 plays EffectPlayer.l,
    /// and each call while w is above -0.5 lowers it by 0.06 and returns, so about 25 calls pass
    /// before the file is handled. HandleNavigationInput ignores keys the whole time w is below
    /// 1.0.
    /// </summary>
    private void OpenArchive(string a)
    {
        bool asc = false;
        if (PageTimer.w == 1.0)
        {
            EffectPlayer.a(ref EffectPlayer.l);
        }
        if (PageTimer.w > -0.5)
        {
            PageTimer.w -= 0.06;
            return;
        }
        try
        {
            // A path whose extension, passed through TextHelper.ah, matches ".cbz" stops here. An
            // exception from Path.GetExtension is ignored and processing continues.
            if (OptionStore.a(TextHelper.ah(Path.GetExtension(a)), ".cbz", false) == 0)
            {
                return;
            }
        }
        catch (Exception)
        {
        }
        // iv() runs and ArchiveSession.d, AppState.dm and AppState.lz (the flag ENTER sets) are
        // reset before the file is checked, so they are cleared even when no file is found.
        iv();
        ArchiveSession.d = 0;
        AppState.dm = "";
        AppState.lz = false;
        // FileHelper.aw takes a by reference. After each failed check, a is rebuilt from
        // TextHelper.ao(a, 1, TextHelper.ag(a) - 3) plus the next suffix, in the order cbr, cbz,
        // txt, nfo. If the last check also fails, iy() runs and the method returns.
        if (!FileHelper.aw(ref a))
        {
            a = TextHelper.ao(a, 1, TextHelper.ag(a) - 3) + "cbr";
            if (!FileHelper.aw(ref a))
            {
                a = TextHelper.ao(a, 1, TextHelper.ag(a) - 3) + "cbz";
                if (!FileHelper.aw(ref a))
                {
                    a = TextHelper.ao(a, 1, TextHelper.ag(a) - 3) + "txt";
                    if (!FileHelper.aw(ref a))
                    {
                        a = TextHelper.ao(a, 1, TextHelper.ag(a) - 3) + "nfo";
                        if (!FileHelper.aw(ref a))
                        {
                            iy();
                            return;
                        }
                    }
                }
            }
        }
        // text stays empty unless the suffix is txt or nfo, and that emptiness selects the PDF
        // path further down.
        string text = "";
        string a2 = TextHelper.ah(TextHelper.ar(a, 3));
        // Names ending in cbr or cbz skip the rest, so for them only the resets above take effect.
        if (OptionStore.a(a2, "cbr", false) != 0 && OptionStore.a(a2, "cbz", false) != 0)
        {
            if (OptionStore.a(a2, "txt", false) == 0 || OptionStore.a(a2, "nfo", false) == 0)
            {
                // For txt and nfo, asc is set and text holds an enscript command line that reads a
                // and writes DATA\tmp.ps under AppState.bnz, using the Verdana14 font, no page
                // header (-B) and word wrapping.
                asc = true;
                text = string.Concat(new string[]
                {
                    "\"",
                    GetProgramFilesPath(),
                    "\\gs\\bin\\enscript.exe\" \"",
                    a,
                    "\" -f Verdana14 -B --word-wrap -o \"",
                    AppState.bnz,
                    "\\DATA\\tmp.ps\""
                });
            }
            string text2;
            if (OptionStore.a(TextHelper.ah(TextHelper.ar(a, 4)), ".pdf", false) == 0 | OptionStore.a(text, "", false) != 0)
            {
                text2 = TextHelper.ao(a, 1, TextHelper.ag(a) - 4);
            }
            else
            {
                text2 = a;
            }
            // On the PDF path the file must pass Log.cji(a). A false result is logged and ends the
            // call, and an exception from the check runs iy() before returning.
            if (OptionStore.a(text, "", false) == 0)
            {
                try
                {
                    if (!Log.cji(a))
                    {
                        Log.d("PDF: " + a + " does not exist");
                        return;
                    }
                }
                catch (Exception)
                {
                    iy();
                    return;
                }
            }
            string path = PathNormalizer.cix(text2);
            path = "tmppdf";
            try
            {
                // nm receives the file, the DATA folder under AppState.bnz, the name tmppdf and
                // asc. A false result ends the call without iy(), while an exception is logged
                // with its message and stack trace before iy() runs.
                if (!nm(a, AppState.bnz + "\\DATA", path, asc))
                {
                    return;
                }
            }
            catch (Exception ex3)
            {
                Log.d("Exception creating PNGs from PDF");
                Log.d(ex3.Message);
                Log.d(ex3.StackTrace);
                iy();
                return;
            }
            try
            {
                // On success iy() runs before nr reads the DATA folder; if either call throws,
                // iy() runs again and the exception is logged.
                iy();
                nr(AppState.bnz + "\\DATA");
            }
            catch (Exception ex4)
            {
                iy();
                Log.d("Exception viewing creating PNGs from PDFs");
                Log.d(ex4.Message);
                Log.d(ex4.StackTrace);
            }
        }
    }
}
