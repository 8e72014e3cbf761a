/*
 * Holds static handlers for settings pages, a performance counter helper, a policy object, a
 * settings handler, a tab sheet, a tray icon, a drop list, GDI+ wrappers and a bitmap button.
 * Instance handlers take the object they act on as thist and read or write its fields directly.
 * Each page's DoDataExchange runs the base exchange first and then binds fixed control IDs to
 * fields, some of them in loops that step the IDs. The LCD and system page change handlers share
 * one path: cor(thist, 1), then a blocking message 2134 to the grandparent window. PerfMon calls
 * run in order: open a query, add counters, collect, then read a value, which records the raw
 * sample in a 20-slot ring.
 */
using System;
using System.Linq;
using System.Windows;

namespace CWPFUI
{
    internal partial class Module1
    {
        internal static void PageEquSetSelectMode(CPageEqu thist)
        {
            // Nothing changes while m_ChangeEquinox is nonzero, and that includes the display
            // type.
            if ((thist.m_ChangeEquinox == 0))
            {
                // brg runs only on the move into select mode. A repeat call skips it but still
                // rewrites every flag below.
                if ((thist.m_f_sel == 0))
                {
                    brg(thist);
                }
                thist.m_InitUi = 1;
                // Select mode sets m_f_sel to 1 and m_f_configuring to 0, and configure mode sets
                // the reverse, so at most one of them is 1 after either call.
                thist.m_f_sel = 1;
                thist.m_f_configuring = 0;
                cmm(thist.m_btnNone, 0);
                cmm(thist.m_btnCUM, 0);
                thist.m_nMDisplayType = 1;
            }
        }

        /// <summary>
        /// Mirror of PageEquSetSelectMode for configuring mode, which uses display type 0.
        /// </summary>
        internal static void PageEquSetConfigureMode(CPageEqu thist)
        {
            if ((thist.m_ChangeEquinox == 0))
            {
                // Here the transition test is on m_f_configuring, so a switch from select mode to
                // configure mode calls brg once.
                if ((thist.m_f_configuring == 0))
                {
                    brg(thist);
                }
                thist.m_InitUi = 1;
                thist.m_f_sel = 0;
                thist.m_f_configuring = 1;
                cmm(thist.m_btnNone, 0);
                cmm(thist.m_btnCUM, 0);
                thist.m_nMDisplayType = 0;
            }
        }

        internal static CRuntimeClass GetPageHoursRuntimeClass()
        {
            return cmi();
        }

        internal static void PageHoursDoDataExchange(CPageHours thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange
            DDX_Control(pDX, 1163, thist.m_checkHours);
            DDX_Control(pDX, 1289, thist.m_editHours1);
            DDX_Control(pDX, 1290, thist.m_editHours2);
            DDX_Control(pDX, 1291, thist.m_editHours3);
            DDX_Control(pDX, 1292, thist.m_editHours4);
        }

        internal static AFX_MSGMAP PageHoursGetMessageMap(CPageHours thist)
        {
            return brz();
        }

        internal static void PageHoursToggleGroupAdmin(CPageHours thist)
        {
            // m_suSession is cleared on every toggle, whichever way m_bGroupAdmin flips.
            thist.m_suSession = false;
            // Only an exact 0 becomes 1; any nonzero value, for example 2, becomes 0.
            thist.m_bGroupAdmin = (thist.m_bGroupAdmin == 0) ? 1 : 0;
        }

        internal static void PageHoursShowBatteryPage(CPageHours thist)
        {
            thist.m_sLogoff = 0;
            // The flag is set through the wpfui type rather than thist, so it is not per-page
            // state.
            CWPFUI.wpfui.BatteryHours = true;
        }

        internal static CRuntimeClass GetPageIlegalRuntimeClass()
        {
            return cmi();
        }

        internal static void PageIlegalDoDataExchange(CPageIlegal thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange
            DDX_Control(pDX, 1294, thist.m_paramenterList);
            DDX_Control(pDX, 1293, thist.m_GroupboxAuthority);
        }

        internal static AFX_MSGMAP PageIlegalGetMessageMap(CPageIlegal thist)
        {
            return bsr();
        }

        internal static CRuntimeClass GetPageIntellisenseRuntimeClass()
        {
            return cqo();
        }

        internal static void PageIntellisenseDoDataExchange(CPageIntellisense thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange
            // The eight controls take consecutive IDs from 1296 to 1303 in field order.
            DDX_Control(pDX, 1296, thist.m_intelligentSensationOn);
            DDX_Control(pDX, 1297, thist.m_intelligentSensationOff);
            DDX_Control(pDX, 1298, thist.m_CheckWhenBJ);
            DDX_Control(pDX, 1299, thist.m_CheckWhenTyping);
            DDX_Control(pDX, 1300, thist.m_DropListWhenBJ);
            DDX_Control(pDX, 1301, thist.m_DropListWhenTyping);
            DDX_Control(pDX, 1302, thist.m_DropListIntelligentSensationOn);
            DDX_Control(pDX, 1303, thist.m_comboIntelligentSensationOff);
        }

        internal static AFX_MSGMAP PageIntellisenseGetMessageMap(CPageIntellisense thist)
        {
            return btd();
        }

        internal static int PageIntellisenseOnEraseBackground(CPageIntellisense thist, CDC pDC)
        {
            return cqp(thist, pDC);
        }

        internal static CRuntimeClass GetPageLcdRuntimeClass()
        {
            return cqo();
        }

        internal static void DropListReset(CDropList thist)
        {
            // byv(thist, 0) runs first, and then both image indices are set to 0xFF. The casts
            // throw InvalidCastException if m_ViewModel holds any other type.
            byv(thist, 0);
            ((ViewModels.DropListViewModel)thist.m_ViewModel).m_RedImageIndex = 0xFF;
            ((ViewModels.DropListViewModel)thist.m_ViewModel).m_GreenImageIndex = 0xFF;
        }

        internal static void PageLcdDoDataExchange(CPageLcd thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange

            DDX_Control(pDX, 1134, thist.m_autoLCD);
            DDX_Control(pDX, 1135, thist.m_autoLCD_userList);
            // The radios take IDs 1001 to 1004, so m_autoLCD_user_radio must hold at least four
            // entries.
            for (int dwIndex = 0; dwIndex < 4; dwIndex++)
            {
                DDX_Control(pDX, 1001 + dwIndex, thist.m_autoLCD_user_radio[dwIndex]);
            }

            DDX_Control(pDX, 1005, thist.m_wndTreeIntelligentSensation);
            DDX_Control(pDX, 1166, thist.m_wndTask);

            // Each pass shifts all five IDs by one. Pass 0 binds check 1114, edit 1116, combo 1118
            // and sliders 1138 and 1140. Pass 1 binds 1115, 1117, 1119, 1139 and 1141, so the
            // groups do not collide at two passes.
            int nTreeIndex = 1116; // from first of treectrl

            //////////////////////////////////////////////////////////////////////////
            ///////    数据交换    ///////////////////////////////////////////////////

            for (int dwIndex = 0; dwIndex < 2; dwIndex++)
            {
                DDX_Control(pDX, nTreeIndex - 2, thist.m_wndCheckUser[dwIndex]);
                DDX_Control(pDX, nTreeIndex, thist.m_wndEditUser[dwIndex]);
                DDX_Control(pDX, nTreeIndex + 2, thist.m_wndComboUser[dwIndex]);

                DDX_Control(pDX, nTreeIndex + 22, thist.m_wndSliderUser_ACON_Gain[dwIndex]);
                DDX_Control(pDX, nTreeIndex + 24, thist.m_wndSliderUser_DCON_Gain[dwIndex]);

                nTreeIndex++;
            }

            // Buttons sit nine IDs below their texts. Pass 0 binds 1206 and 1215, and pass 8 binds
            // 1214 and 1223, so buttons fill 1206–1214 and texts fill 1215–1223.
            int _nTreeIndex = 1215;
            //////////////////////////////////////////////////////////////////////////
            ///////    数据交换    ///////////////////////////////////////////////////

            for (int dwIndex = 0; dwIndex < 9; dwIndex++)
            {
                DDX_Control(pDX, _nTreeIndex - 9, thist.m_lcdBindButton[dwIndex]);
                DDX_Control(pDX, _nTreeIndex, thist.m_lcdBindText[dwIndex]);

                _nTreeIndex++;
            }
        }

        internal static AFX_MSGMAP PageLcdGetMessageMap(CPageLcd thist)
        {
            return btr();
        }

        internal static int PageLcdPreTranslateMessage(CPageLcd thist, ref tagMSG pMsg)
        {
            return cqv(thist, ref pMsg);
        }

        internal static void PageLcdOnScroll(CPageLcd thist, uint nSBCode, uint nPos, CScrollBar pScrollBar)
        {
            // The base scroll handler cqt runs before the page is marked with cor. The tail then
            // matches PageLcdOnChange and PageLcdOnCommand.
            cqt(thist, nSBCode, nPos, pScrollBar);

            cor(thist, 1);

            // SendMessageW blocks until the window two GetParent hops above cmn's handle has
            // processed message 2134, so that window's reaction finishes before this handler
            // returns.
            SendMessageW(GetParent(GetParent(cmn(thist))), 2134u, 0u, 0);
        }

        internal static int PageLcdOnChange(CPageLcd thist, uint wParam, int lParam)
        {
            // wParam and lParam are not read, and the result is always 0.
            cor(thist, 1);
            SendMessageW(GetParent(GetParent(cmn(thist))), 2134u, 0u, 0);

            return 0;
        }

        internal static void PageLcdOnCommand(CPageLcd thist, uint nID)
        {
            // nID is not examined, so every command routed here gets the same mark and
            // notification.
            cor(thist, 1);

            SendMessageW(GetParent(GetParent(cmn(thist))), 2134u, 0u, 0);
        }

        internal static void PageLcdOnLButtonDown(CPageLcd thist, uint nFlags, CPoint point)
        {
            // The click is only forwarded to clc; no page state changes here.
            clc(thist, nFlags, point);
        }

        internal static CRuntimeClass GetPageSPRuntimeClass()
        {
            return cmi();
        }

        internal static void PageSPDoDataExchange(CPageSP thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange
            DDX_Control(pDX, 1163, thist.m_intelligentSensationOn);
            DDX_Control(pDX, 1295, thist.m_CheckIdleSetting);
        }

        internal static AFX_MSGMAP PageSPGetMessageMap(CPageSP thist)
        {
            return bui();
        }

        internal static CRuntimeClass GetPageSuperModeRuntimeClass()
        {
            return cmi();
        }

        internal static void PageSuperModeDoDataExchange(CPageSuperMode thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange

            DDX_Control(pDX, 1315, thist.m_supermode);
            DDX_Control(pDX, 1316, thist.m_supermodeCheck);
        }

        internal static AFX_MSGMAP PageSuperModeGetMessageMap(CPageSuperMode thist)
        {
            return bvb();
        }

        internal static void PageSuperModeSetSliderSleepTime(CPageSuperMode thist)
        {
            thist.m_f_setslidersleeptime = 1;
        }

        internal static CRuntimeClass GetPageSysRuntimeClass()
        {
            return cqo();
        }

        internal static void PageSysDoDataExchange(CPageSys thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange

            DDX_Control(pDX, 1005, thist.m_autoLCD);
            // IDs 1005 and 1166 are bound here to different fields than in PageLcdDoDataExchange,
            // since each binding goes through its own pDX.
            DDX_Control(pDX, 1166, thist.m_autoLCD_sysList);
            DDX_Control(pDX, 1136, thist.m_autoLCD_1);
            DDX_Control(pDX, 1137, thist.m_autoLCD_2);
            DDX_Control(pDX, 1082, thist.m_cpufan);
            DDX_Control(pDX, 1083, thist.m_oemfan);
            DDX_Control(pDX, 1274, thist.m_slow_tdp);
            DDX_Control(pDX, 1272, thist.m_fast_tdp);
            DDX_Control(pDX, 1273, thist.m_slow_medium);
            DDX_Control(pDX, 1277, thist.m_fast_medium);
            DDX_Control(pDX, 1275, thist.m_slow_normal);
            DDX_Control(pDX, 1276, thist.m_fast_normal);

            for (int dwIndex = 0; dwIndex < 4; dwIndex++)
            {
                // The radios take IDs 1001 to 1004, so m_autoLCD_sys_radio needs at least four
                // entries.
                DDX_Control(pDX, dwIndex + 1001, thist.m_autoLCD_sys_radio[dwIndex]);
            }
            // Pass 0 binds check 1122, edit 1124, combo 1126 and switch 1128. Pass 1 binds 1123,
            // 1125, 1127 and 1129.
            int nTreeIndex = 1124;
            //////////////////////////////////////////////////////////////////////////
            ///////    数据交换    ///////////////////////////////////////////////////
            for (int dwIndex = 0; dwIndex < 2; dwIndex++)
            {
                DDX_Control(pDX, nTreeIndex - 2, thist.m_wndCheckUser[dwIndex]);
                DDX_Control(pDX, nTreeIndex, thist.m_wndEditUser[dwIndex]);
                DDX_Control(pDX, nTreeIndex + 2, thist.m_wndComboUser[dwIndex]);
                DDX_Control(pDX, nTreeIndex + 4, thist.m_wndSwitchUser[dwIndex]);
                nTreeIndex++;
            }
        }

        internal static AFX_MSGMAP PageSysGetMessageMap(CPageSys thist)
        {
            return bvo();
        }

        internal static void PageSysSelectType(CPageSys thist, int nType)
        {
        }

        internal static int PageSysOnChange(CPageSys thist, uint wParam, int lParam)
        {
            // 1136 and 1137 are the IDs bound to m_autoLCD_1 and m_autoLCD_2 above. Any other
            // wParam skips PageSysSelectType but still reaches the mark and notification below.
            if (wParam == 1136u)
            {
                PageSysSelectType(thist, 0);
            }
            else if (wParam == 1137u)
            {
                PageSysSelectType(thist, 1);
            }

            cor(thist, 1);

            SendMessageW(GetParent(GetParent(cmn(thist))), 2134u, 0u, 0);

            return 0;
        }

        internal static CRuntimeClass GetPageVerRuntimeClass()
        {
            return cmi();
        }

        internal static void PageVerDoDataExchange(CPageVer thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange

            DDX_Control(pDX, 1249, thist.m_userquestionnaire);
            DDX_Control(pDX, 1279, thist.m_GroupboxQuestionnaire);

            for (int dwIndex = 0; dwIndex < 3; dwIndex++)
            {
                // The three edits take IDs 1179, 1180 and 1181.
                DDX_Control(pDX, dwIndex + 1179, thist.Ver_m_edit[dwIndex]);
            }
        }

        internal static AFX_MSGMAP PageVerGetMessageMap(CPageVer thist)
        {
            return bwb();
        }

        internal static int PageVerIsEscapeKey(CPageVer thist, ref tagMSG pMsg)
        {
            // The result is 1 only when both the message is 256 and wParam is 27; any other pair
            // gives 0. pMsg is only read and thist is not used.
            if (pMsg.message == 256
                && pMsg.wParam == 27)
                return 1;

            return 0;
        }

        internal static void PageVerClearButtonStatus(CPageVer thist)
        {
            thist.m_SetButtonStatus = 0;
        }

        internal static void PerfMonClearCounterList(CPerfMon thist)
        {
            bwx(thist.m_lstCounter);
        }

        internal static int PerfMonOpenQuery(CPerfMon thist)
        {
            // PDH reports success as 0, and this turns it into 1 for success. That matches
            // PerfMonCollectQuery and PerfMonRecordRawValue.
            if ((PdhOpenQueryW(null, 1, out thist.m_hQuery) == 0))
            {
                return 1;
            }

            return 0;
        }

        internal static int PerfMonAddCounter(CPerfMon thist, char[] pszCounterName)
        {
            _tag_PDHCounterStruct pCounter = new _tag_PDHCounterStruct();

            // On failure the method returns -1 before an index is taken, so m_nCnt advances only
            // for counters that were added.
            if ((PdhAddCounterW(thist.m_hQuery, pszCounterName, pCounter, out pCounter.m_hCounter) != 0))
            {
                return -1;
            }

            // The index is read before the increment. The first successful add gets 0 and leaves
            // m_nCnt at 1, and the next gets 1.
            pCounter.m_nIndex = thist.m_nCnt;
            thist.m_nCnt = (thist.m_nCnt + 1);
            pCounter.m_lValue = 0;
            pCounter.m_nCurrentRecord = 0;
            pCounter.m_nFillRecord = 0;
            pCounter.m_nRecordCount = 0;
            // bxd receives the list and its current tail position.
            bxd(thist.m_lstCounter, thist.m_lstCounter.GetTailPosition(), pCounter);

            return pCounter.m_nIndex;
        }

        internal static int PerfMonCollectQuery(CPerfMon thist)
        {
            if ((PdhCollectQueryData(thist.m_hQuery) == 0))
            {
                return 1;
            }

            return 0;
        }

        internal static int PerfMonRecordRawValue(CPerfMon thist, _tag_PDHCounterStruct pCounter)
        {
            // The raw sample is written straight into slot m_nCurrentRecord. On failure the method
            // returns 0 and the ring indices stay as they were.
            if ((PdhGetRawCounterValue(pCounter.m_hCounter, IntPtr.Zero, out pCounter.m_lRecord[pCounter.m_nCurrentRecord]) != 0))
            {
                return 0;
            }

            // m_nRecordCount grows by one per sample and saturates at 20.
            int l_cnt = (pCounter.m_nRecordCount + 1);
            if (l_cnt >= 20)
            {
                l_cnt = 20;
            }

            pCounter.m_nRecordCount = l_cnt;

            // The write position wraps. After the sample in slot 19 it becomes (19+1)%20 = 0.
            int l_CurRecord = (pCounter.m_nCurrentRecord + 1) % 20;

            pCounter.m_nCurrentRecord = l_CurRecord;

            // Once the ring is full, m_nFillRecord follows the write position, which is the oldest
            // slot. Before that it stays at its initial 0, which is the oldest slot while filling.
            // After 25 samples, count is 20 and both current and fill are 5.
            if ((l_cnt >= 20))
            {
                pCounter.m_nFillRecord = l_CurRecord;
            }

            return 1;
        }

        internal static int PerfMonGetCounterValue(CPerfMon thist, int nIndex)
        {
            // Three steps run in order: the lookup by bwv, then bwr, then recording. The first
            // failure returns -999, and the later steps don't run.
            _tag_PDHCounterStruct pCounter = bwv(thist, nIndex);
            if ((pCounter == null))
            {
                return -999;
            }

            if (bwr(thist, pCounter) == 0)
            {
                return -999;
            }

            if (PerfMonRecordRawValue(thist, pCounter) == 0)
            {
                return -999;
            }

            return pCounter.m_lValue;
        }

        internal static void CheckedMemcpy(IntPtr _S1, uint _S1max, IntPtr _S2, uint _N)
        {
            // A result of 0 or 80 returns normally. 12 raises the memory exception, and any other
            // code raises the invalid-argument exception.
            switch (memcpy_s(_S1, _S1max, _S2, _N))
            {
                case 0:
                case 80:
                    return;

                case 12:
                    AfxThrowMemoryException();
                    break;

                default:
                    AfxThrowInvalidArgException();
                    break;
            }
        }

        internal static int PolicyInitialize(CPolicy thist, CInteraction pcInteraction)
        {
            // m_pInteraction is stored before any handler runs, so it stays set even when
            // initialization fails partway.
            thist.m_pInteraction = pcInteraction;
            // The control handler, info handler and driver library run in that order. The first
            // negative result is returned and later steps are skipped. bix's result is returned as
            // it is, negative or not.
            int nRet = bhd(thist.m_oControlHandler);

            if (nRet < 0)
                return nRet;
            nRet = bln(thist.m_oInfoHandler);
            if (nRet < 0)
                return nRet;
            nRet = bix(thist.m_oDriverLibrary, thist);
            return nRet;
        }

        /// <summary>
        /// The interaction pointer is cleared after the driver library call, so PolicyNotify stops
        /// forwarding notifications from then on.
        /// </summary>
        internal static void PolicyTerminate(CPolicy thist)
        {
            biy(thist.m_oDriverLibrary);
            thist.m_pInteraction = null;
        }

        internal static int PolicyNotify(CPolicy thist, uint nNotifyState)
        {
            // nNotifyState is passed on unchanged. The result is 0 whether or not anything was
            // forwarded.
            CInteraction Interaction = thist.m_pInteraction;
            if ((Interaction != null))
            {
                blt(Interaction, nNotifyState);
            }

            return 0;
        }

        internal static void SettingHandlerDoNothing(CSettingHandler thist)
        {
        }

        internal static int SettingHandlerInitialize(CSettingHandler thist, char[] pszRegPath, ref bool f_notfirst)
        {
            // The path is stored before bxx runs. Whatever bxx writes to f_notfirst reaches the
            // caller, and bxx's result is returned.
            thist.m_szRegPath = pszRegPath;
            return bxx(thist, ref f_notfirst);
        }

        internal static int bxs(CSettingHandler thist, _POWER_SCHEME_DATA pPower_Scheme_Data)
        {
            // The overloads pair by data type. Power scheme data goes with apw, 56 and a final 1,
            // and global energy data goes with apv, 24 and a final 0. bxs routes to bxu and bxt
            // routes to bxv.
            return bxu(thist, apw, pPower_Scheme_Data, 56u, 1);
        }

        internal static int bxt(CSettingHandler thist, _POWER_SCHEME_DATA pPower_Scheme_Data)
        {
            return bxv(thist, apw, pPower_Scheme_Data, 56u, 1);
        }

        internal static int bxs(CSettingHandler thist, _GLOBAL_ENERGY_DATA pGlobalData)
        {
            return bxu(thist, apv, pGlobalData, 24u, 0);
        }

        internal static int bxt(CSettingHandler thist, _GLOBAL_ENERGY_DATA pGlobalData)
        {
            return bxv(thist, apv, pGlobalData, 24u, 0);
        }

        internal static int bxw(CSettingHandler thist, _POWER_SCHEME_DATA pPower_Scheme_Data)
        {
            // bxy is passed m_cnt. This method returns 0 whatever happens in bxy.
            bxy(thist, pPower_Scheme_Data, thist.m_cnt);
            return 0;
        }

        internal static AFX_MSGMAP TabSheetGetMessageMap(CTabSheet thist)
        {
            return byh();
        }

        internal static void TabSheetOnLButtonDown(CTabSheet thist, uint nFlags, CPoint point)
        {
            // The base handler runs first, before the tab index is compared.
            clc(thist, nFlags, point);

            int nSel, nCurTab;

            // The old index is read before m_nCurTab is overwritten, because it is needed to hide
            // the old page. A click on the active tab returns early, so its page is not hidden and
            // shown again.
            nSel = thist.m_nCurTab;
            nCurTab = crn(thist);
            if ((nSel == nCurTab))
            {
                return;
            }

            // Both indices go into m_pTabPage, so crn must return an index that has a page.
            clt(thist.m_pTabPage[nSel], SW.HIDE);
            nSel = nCurTab;
            thist.m_nCurTab = nSel;
            clt(thist.m_pTabPage[nSel], SW.SHOW);
        }

        /// <summary>
        /// TrayAddIcon and TrayModifyIcon differ only in the final flag passed to byp, 0 and 1.
        /// </summary>
        internal static int TrayAddIcon(CTray thist, int nTrayIconID, IntPtr hIcon, char[] lpszTitle)
        {
            return byp(thist, nTrayIconID, lpszTitle, hIcon, 0);
        }

        internal static int TrayModifyIcon(CTray thist, int nTrayIconID, IntPtr hIcon, char[] lpszTitle)
        {
            return byp(thist, nTrayIconID, lpszTitle, hIcon, 1);
        }

        internal static CRuntimeClass GetDropListRuntimeClass()
        {
            return cmi();
        }

        internal static void DropListDoDataExchange(CDropList thist, CDataExchange pDX)
        {
            cme(thist, pDX);  // 调用基类DoDataExchange
        }

        internal static AFX_MSGMAP DropListGetMessageMap(CDropList thist)
        {
            return bza();
        }

        internal static int DropListOnRepaint(CDropList thist, uint wparam, int lparam)
        {
            // A null rectangle invalidates the whole client area. The 0 flag leaves the background
            // unerased.
            InvalidateRect(cmn(thist), IntPtr.Zero, 0);

            // The result is 1 regardless of wparam and lparam.
            return 1;
        }

        internal static void DropListIgnoreMouse(CDropList thist, uint dFlags, CPoint point)
        {
        }

        internal static Gdiplus.Point InitPoint(ref Gdiplus.Point n, int x, int y)
        {
            // The fields are set through ref, so the caller's variable is updated, and the same
            // value is returned for use in an expression.
            n.Y = y;
            n.X = x;
            return n;
        }

        internal static Gdiplus.RectF InitRectF(ref Gdiplus.RectF n)
        {
            n.Height = 0;
            n.Width = 0;
            n.Y = 0;
            n.X = 0;
            return n;
        }

        internal static Gdiplus.RectF InitRectF(ref Gdiplus.RectF n, float x, float y, float width, float height)
        {
            n.X = x;
            n.Y = y;
            n.Width = width;
            n.Height = height;
            return n;
        }

        internal static Gdiplus.Color InitColor(ref Gdiplus.Color n, uint argb)
        {
            n.Argb = argb;
            return n;
        }

        internal static Gdiplus.ImageAttributes CreateImageAttributes(ref Gdiplus.ImageAttributes n)
        {
            // The handle is zeroed, and the creation status goes into lastResult rather than being
            // returned, so callers check lastResult. CreatePen, CreatePath and CreateFontFamily
            // follow the same pattern.
            n.nativeImageAttributes = IntPtr.Zero;
            n.lastResult = GdipCreateImageAttributes(out n.nativeImageAttributes);
            return n;
        }

        internal static void DeleteImageAttributes(Gdiplus.ImageAttributes n)
        {
            // No check is made on the stored handle; it is passed to GDI+ as it is.
            GdipDisposeImageAttributes(n.nativeImageAttributes);
        }

        internal static Gdiplus.Status SetColorMatrix(ref Gdiplus.ImageAttributes n, Gdiplus.ColorMatrix colorMatrix, Gdiplus.ColorMatrixFlags mode, Gdiplus.ColorAdjustType type)
        {
            // 1 is passed as the enable argument and null as the gray matrix. A non-Ok status is
            // stored and returned, while Ok leaves lastResult untouched, so lastResult holds the
            // latest failure rather than the latest call. Every Set, Draw and Fill wrapper below
            // does the same.
            Gdiplus.Status status = GdipSetImageAttributesColorMatrix(n.nativeImageAttributes, type, 1, colorMatrix, null, mode);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }
            return Gdiplus.Status.Ok;
        }

        internal static void DeleteMatrix(Gdiplus.Matrix n)
        {
            GdipDeleteMatrix(n.nativeMatrix);
        }

        internal static Gdiplus.Pen CreatePen(ref Gdiplus.Pen n, Gdiplus.Color color, float width)
        {
            n.nativePen = IntPtr.Zero;
            // The color is passed as its ARGB value, and width is measured in world units.
            n.lastResult = GdipCreatePen1(color.Argb, width, Gdiplus.Unit.UnitWorld, out n.nativePen);
            return n;
        }

        internal static void DeletePen(Gdiplus.Pen n)
        {
            GdipDeletePen(n.nativePen);
        }

        internal static Gdiplus.Status SetPenColor(ref Gdiplus.Pen n, Gdiplus.Color color)
        {
            Gdiplus.Status status = GdipSetPenColor(n.nativePen, color.Argb);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }
            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.GraphicsPath CreatePath(ref Gdiplus.GraphicsPath n, Gdiplus.FillMode fillMode)
        {
            n.nativePath = IntPtr.Zero;
            n.lastResult = GdipCreatePath(fillMode, out n.nativePath);
            return n;
        }

        internal static void DeletePath(Gdiplus.GraphicsPath n)
        {
            GdipDeletePath(n.nativePath);
        }

        internal static Gdiplus.Status SetInterpolationMode(ref Gdiplus.Graphics n, Gdiplus.InterpolationMode interpolationMode)
        {
            Gdiplus.Status status = GdipSetInterpolationMode(n.nativeGraphics, interpolationMode);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }
            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status SetSmoothingMode(ref Gdiplus.Graphics n, Gdiplus.SmoothingMode smoothingMode)
        {
            Gdiplus.Status status = GdipSetSmoothingMode(n.nativeGraphics, smoothingMode);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }
            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status SetTransform(ref Gdiplus.Graphics n, Gdiplus.Matrix matrix)
        {
            Gdiplus.Status status = GdipSetWorldTransform(n.nativeGraphics, matrix.nativeMatrix);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }
            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status DrawPath(ref Gdiplus.Graphics n, Gdiplus.Pen pen, Gdiplus.GraphicsPath path)
        {
            IntPtr graphpath, pen1;

            // A null path or pen becomes a zero handle for GDI+, and the resulting status is
            // recorded like any other.
            if ((path != null))
            {
                graphpath = path.nativePath;
            }
            else
            {
                graphpath = IntPtr.Zero;
            }

            if ((pen != null))
            {
                pen1 = pen.nativePen;
            }
            else
            {
                pen1 = IntPtr.Zero;
            }

            Gdiplus.Status status = GdipDrawPath(n.nativeGraphics, pen1, graphpath);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }

            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status FillRectangle(ref Gdiplus.Graphics n, Gdiplus.Brush brush, Gdiplus.RectF rect)
        {
            // brush is dereferenced without a null check, so a null brush throws
            // NullReferenceException before GDI+ is reached. FillPath does the same with brush and
            // path.
            Gdiplus.Status status = GdipFillRectangle(n.nativeGraphics, brush.nativeBrush, rect.X, rect.Y, rect.Width, rect.Height);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }

            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status FillPath(ref Gdiplus.Graphics n, Gdiplus.Brush brush, Gdiplus.GraphicsPath path)
        {
            Gdiplus.Status status = GdipFillPath(n.nativeGraphics, brush.nativeBrush, path.nativePath);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }

            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.Status DrawImage(ref Gdiplus.Graphics n, Gdiplus.Image image, int x, int y)
        {
            IntPtr nativeImage;

            // A null image becomes a zero handle, in the same way as in DrawPath.
            if ((image != null))
            {
                nativeImage = image.nativeImage;
            }
            else
            {
                nativeImage = IntPtr.Zero;
            }
            Gdiplus.Status status = GdipDrawImageI(n.nativeGraphics, nativeImage, x, y);
            if ((status != Gdiplus.Status.Ok))
            {
                n.lastResult = status;
                return status;
            }

            return Gdiplus.Status.Ok;
        }

        internal static Gdiplus.FontFamily CreateFontFamily(ref Gdiplus.FontFamily n, char[] name, Gdiplus.FontCollection fontCollection)
        {
            IntPtr fontcollection;
            n.nativeFontFamily = IntPtr.Zero;
            // A null collection is passed to GDI+ as a zero handle.
            if ((fontCollection != null))
            {
                fontcollection = fontCollection.nativeFontCollection;
            }
            else
            {
                fontcollection = IntPtr.Zero;
            }

            n.lastResult = GdipCreateFontFamilyFromName(name, fontcollection, out n.nativeFontFamily);
            return n;
        }

        internal static void DeleteFontFamily(Gdiplus.FontFamily n)
        {
            GdipDeleteFontFamily(n.nativeFontFamily);
        }

        internal static CMemDC MemDCOperatorArrow(CMemDC thist)
        {
            // Both operators return the same instance they receive.
            return thist;
        }

        internal static CMemDC MemDCOperatorCast(CMemDC thist)
        {
            return thist;
        }

        internal static AFX_MSGMAP FCCButtonGetMessageMap(FCCButton thist)
        {
            return cas();
        }

        internal static void FCCButtonPreSubclassWindow(FCCButton thist)
        {
            // cqq runs before crw.
            cqq(thist, 0u, 11u, 32u);
            crw(thist);
        }

        internal static int FCCButtonOnEraseBackground(FCCButton thist, CDC pDC)
        {
            // The nonzero result reports the erase as handled, yet nothing is drawn here.
            return 1;
        }

        internal static void FCCButtonDrawItem(FCCButton thist, tagDRAWITEMSTRUCT lpDIS)
        {
            CDC pDC = crv(lpDIS.hDC);

            // The value-1 bit of itemState is read as pressed.
            bool bIsPressed = (lpDIS.itemState & 1) != 0;

            // For a check button, each draw pass with that bit set flips m_bChecked, so the state
            // depends on how many times the button is drawn while pressed.
            if (thist.m_bIsCheckButton != 0 && bIsPressed)
            {
                thist.m_bChecked = (thist.m_bChecked == 0) ? 1 : 0;
            }

            // Precedence: pressed gives m_bmpChecked, otherwise clicked gives m_bmpOn, otherwise
            // unchecked gives m_bmpNormal, and checked gives m_bmpChecked.
            if (bIsPressed)
            {
                thist.m_pCurBitmap = thist.m_bmpChecked;
            }
            else if (thist.mb_IsClicked != 0)
            {
                thist.m_pCurBitmap = thist.m_bmpOn;
            }
            else if (thist.m_bChecked == 0)
            {
                thist.m_pCurBitmap = thist.m_bmpNormal;
            }
            else
            {
                thist.m_pCurBitmap = thist.m_bmpChecked;
            }

            // Disabled overrides the choice above. The m_bIsPressed and m_bIsNormal test comes
            // after, so a disabled button with both set shows m_bmpPressed.
            if (thist.m_bDisabled != 0)
            {
                thist.m_pCurBitmap = thist.m_bmpDisable;
            }
            if (thist.m_bIsPressed && thist.m_bIsNormal)
            {
                thist.m_pCurBitmap = thist.m_bmpPressed;
            }

            // cay receives the device context wrapped from lpDIS.hDC after m_pCurBitmap is
            // settled.
            cay(thist, pDC);
        }

        internal static int FCCButtonOnClick(FCCButton thist, uint wparam, int lparam)
        {
            // Nothing in the shown code clears this flag, so later unpressed draws pick m_bmpOn.
            thist.mb_IsClicked = 1;
            // cmm is called only when cmn gives a nonzero handle.
            if ((cmn(thist) != IntPtr.Zero))
            {
                cmm(thist, 0);
            }

            // PostMessageW queues message 2225 for m_pParentWnd and returns without waiting,
            // unlike the SendMessageW calls in the page handlers. m_buttonText goes as lParam.
            PostMessageW(thist.m_pParentWnd, 2225u, 0u, thist.m_buttonText);
            return 0;
        }
    }
}
