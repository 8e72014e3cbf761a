/*
 * Static helpers that work on native object memory through fixed byte offsets, for GDI+ button and
 * image wrappers, an advanced-settings dialog, a thermal controller, a bitmap slider, calibration
 * dialogs and a drop list. Every method reads or writes fields at raw offsets, so each offset must
 * match the native layout of the object it is given. In the thermal controller,
 * ThermalControlResetTables empties a five-slot temperature history.
 * ThermalControlRecordTemperatures fills that history and then shifts it, and
 * ThermalControlGetTemperatureTrend works only once the history is full. Slider helpers share the
 * range and position fields at offsets 84, 88 and 92.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Stores two floats at offsets 152 and 156 and returns true in every case.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ArrowBtnSetDisableTextColor(CGdipButton* button, float x, float y)
	{
		*(float*)((byte*)button + 152) = x;
		*(float*)((byte*)button + 156) = y;
		return true;
	}

	/// <summary>
	/// The Y value goes to offset 96, ahead of the X value at offset 100.
	/// </summary>
	internal static unsafe void CGdipButtonSet(
	  CGdipButton* in_pThis,
	  uint n_id,
	  int nNewX,
	  int nNewY,
	  [MarshalAs(UnmanagedType.U1)] bool bNewEnable)
	{
		*(int*)((byte*)in_pThis + 148) = (int)n_id;
		*(int*)((byte*)in_pThis + 96) = nNewY;
		*(int*)((byte*)in_pThis + 100) = nNewX;
		*(bool*)((byte*)in_pThis + 86) = bNewEnable;
	}

	internal static unsafe void _tfree(void* in_pVoid)
	{
		GdipFree(in_pVoid);
	}

	internal static unsafe void DeleteGraphics(Gdiplus.Graphics* graphics)
	{
		GdipDeleteGraphics(*(Gdiplus.GpGraphics**)graphics);
	}

	/// <summary>
	/// The native image pointer sits at offset 4 of the Image wrapper, and a null wrapper passes a
	/// null image. A failed status is also stored at offset 4 of the Graphics wrapper before it is
	/// returned.
	/// </summary>
	internal static unsafe Gdiplus.Status DrawImage(
	  Gdiplus.Graphics* graphics,
	  Gdiplus.Image* image,
	  int x,
	  int y,
	  int width,
	  int height)
	{
		Gdiplus.GpImage* nativeImage;
		if (image != null)
			nativeImage = *(Gdiplus.GpImage**)((byte*)image + 4);
		else
			nativeImage = null;
		Gdiplus.Status status = GdipDrawImageRectI(*(Gdiplus.GpGraphics**)graphics, nativeImage, x, y, width, height);
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((byte*)graphics + 4) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	internal static unsafe Gdiplus.Bitmap* GetBitmap(CGdiPlusBitmap* bitmap)
	{
		return *(Gdiplus.Bitmap**)((byte*)bitmap + 4);
	}

	internal static unsafe CRuntimeClass* GetAdvSettingRuntimeClass()
	{
		return cmi();
	}

	internal static unsafe void AtmInterfaceTerminate(CAtmInterface* atm)
	{
		bdm((CAtmThermalControl*)atm);
	}

	/// <summary>
	/// Calls cme first, then binds eight dialog control IDs to the member windows embedded at the
	/// given offsets.
	/// </summary>
	internal static unsafe void AdvSettingDoDataExchange(CAdvSetting* dialog, CDataExchange* pDX)
	{
		cme((CWnd*)dialog, pDX);
		DDX_Control(pDX, 1164, (CWnd*)((byte*)dialog + 128));
		DDX_Control(pDX, 1163, (CWnd*)((byte*)dialog + 16284));
		DDX_Control(pDX, 1172, (CWnd*)((byte*)dialog + 16612));
		DDX_Control(pDX, 1005, (CWnd*)((byte*)dialog + 16940));
		DDX_Control(pDX, 1167, (CWnd*)((byte*)dialog + 17272));
		DDX_Control(pDX, 1168, (CWnd*)((byte*)dialog + 17600));
		DDX_Control(pDX, 1169, (CWnd*)((byte*)dialog + 17928));
		DDX_Control(pDX, 1280, (CWnd*)((byte*)dialog + 18256));
	}

	internal static unsafe AFX_MSGMAP* AdvSettingGetMessageMap(CAdvSetting* dialog)
	{
		return bca();
	}

	/// <summary>
	/// Clears the same byte (+84) that AdvSettingPressRightButton sets, then calls cmm on the
	/// button with 1 and then with 0 if it has a window. Always returns 1.
	/// </summary>
	internal static unsafe int AdvSettingResetRightButton(CAdvSetting* dialog, uint wParam, int lParam)
	{
		CGdipButton* pButton = (CGdipButton*)((byte*)dialog + 17272);
		*(sbyte*)((byte*)pButton + 84) = 0;
		*(int*)((byte*)pButton + 88) = 0;
		if (cmn((CWnd*)pButton) != null)
			cmm((CWnd*)pButton, 1);
		if (cmn((CWnd*)pButton) != null)
			cmm((CWnd*)pButton, 0);
		return 1;
	}

	/// <summary>
	/// The three ints at 16700, 17028 and 18344 lie 88 bytes into the buttons bound to IDs 1172,
	/// 1005 and 1280. Exactly one of them is set to 1, and the matching value passed to clt is 5
	/// while the others get 0. The three Select*Mode methods follow this same pattern.
	/// </summary>
	internal static unsafe void AdvSettingSelectFirstMode(CAdvSetting* dialog)
	{
		*(int*)((byte*)dialog + 16700) = 1;
		*(int*)((byte*)dialog + 17028) = 0;
		*(int*)((byte*)dialog + 18344) = 0;
		clt(*(int*)((byte*)dialog + 212), 5);
		clt(*(int*)((byte*)dialog + 216), 0);
		clt(*(int*)((byte*)dialog + 220), 0);
		// Each button's handle is read at offset 32 of the window cmc returns, and the whole
		// client area is invalidated.
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1172) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1005) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1280) + 32),
		  0,
		  0);
	}

	internal static unsafe void AdvSettingSelectSecondMode(CAdvSetting* dialog)
	{
		*(int*)((byte*)dialog + 16700) = 0;
		*(int*)((byte*)dialog + 17028) = 1;
		*(int*)((byte*)dialog + 18344) = 0;
		clt(*(int*)((byte*)dialog + 216), 5);
		clt(*(int*)((byte*)dialog + 212), 0);
		clt(*(int*)((byte*)dialog + 220), 0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1172) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1005) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1280) + 32),
		  0,
		  0);
	}

	internal static unsafe void AdvSettingSelectThirdMode(CAdvSetting* dialog)
	{
		*(int*)((byte*)dialog + 16700) = 0;
		*(int*)((byte*)dialog + 17028) = 0;
		*(int*)((byte*)dialog + 18344) = 1;
		clt(*(int*)((byte*)dialog + 212), 0);
		clt(*(int*)((byte*)dialog + 216), 0);
		clt(*(int*)((byte*)dialog + 220), 5);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1172) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1005) + 32),
		  0,
		  0);
		InvalidateRect(
		  *(int*)((byte*)cmc((CWnd*)dialog, 1280) + 32),
		  0,
		  0);
		// Only the third mode also sends message 2624 to the window of the member at offset 12368.
		SendMessageW(cmn((CWnd*)((byte*)dialog + 12368)), 2624u, 0u, 0);
	}

	/// <summary>
	/// The state is 5 when the int at +2228 is zero and 3 otherwise. Offset 17356 is the same byte
	/// as pButton+84, so the flag is written twice.
	/// </summary>
	internal static unsafe void AdvSettingPressRightButton(CAdvSetting* dialog)
	{
		byte state;
		if (*(int*)((byte*)dialog + 2228) == 0)
			state = 5;
		else
			state = 3;
		bjm(*(int*)((byte*)dialog + 17268) + 36, state);
		blz(*(int*)((byte*)dialog + 17268));
		*(sbyte*)((byte*)dialog + 17356) = 1;
		CGdipButton* pButton = (CGdipButton*)((byte*)dialog + 17272);
		cmm((CWnd*)pButton, 0);
		*(sbyte*)((byte*)pButton + 84) = 1;
		*(int*)((byte*)pButton + 88) = 0;
		if (cmn((CWnd*)pButton) != null)
			cmm((CWnd*)pButton, 1);
	}

	internal static unsafe void AdvSettingResetAndRedraw(CAdvSetting* dialog)
	{
		*(sbyte*)((byte*)dialog + 120) = 0;
		clb((CWnd*)dialog);
	}

	internal static unsafe void AdvSettingDoNothing(CAdvSetting* dialog)
	{
	}

	/// <summary>
	/// Reads the message at offset 4 and wParam at offset 8 of the MSG, and returns 1 only for
	/// WM_KEYDOWN (256) with VK_ESCAPE (27).
	/// </summary>
	internal static unsafe int AdvSettingIsEscapeKey(CAdvSetting* dialog, tagMSG* pMsg)
	{
		if (*(int*)((byte*)pMsg + 4) == 256 && *(int*)((byte*)pMsg + 8) == 27)
			return 1;
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BstrEquals(ATL.v* str1, char* psz2)
	{
		return cla(str1, psz2) == 0;
	}

	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	/// <summary>
	/// Only E_FAIL (-2147467259) from bdn counts as failure, and any other result reports
	/// ATM_INIT_OK.
	/// </summary>
	internal static unsafe ATMInitCode AtmInterfaceInit(CAtmInterface* atm)
	{
		return -2147467259 == bdn((CAtmThermalControl*)atm) ? ATMInitCode.ATM_INIT_DRVLIB_FAIL : ATMInitCode.ATM_INIT_OK;
	}

	internal static unsafe int AtmInterfaceStart(CAtmInterface* atm)
	{
		return ThermalControlStart((CAtmThermalControl*)atm);
	}

	internal static unsafe int AtmInterfaceSignalAc(CAtmInterface* atm)
	{
		return ThermalControlSignalAcEvent((CAtmThermalControl*)atm);
	}

	internal static unsafe int AtmInterfaceSignalPowerSpeed(CAtmInterface* atm)
	{
		return ThermalControlSignalPowerSpeedEvent((CAtmThermalControl*)atm);
	}

	/// <summary>
	/// Asks the driver library at offset 4 with uint.MaxValue as the speed step.
	/// </summary>
	internal static unsafe int ThermalControlQuerySpeedStepCapability(CAtmThermalControl* control, uint* pCpuSSCapability)
	{
		return bde(
		  (CAtmDriverLibrary*)((byte*)control + 4),
		  uint.MaxValue,
		  pCpuSSCapability);
	}

	/// <summary>
	/// Sets the active table index at +44 to 1 and clears the history-full flag at +48. As a
	/// result, the next record call starts filling again.
	/// </summary>
	internal static unsafe int ThermalControlResetTables(CAtmThermalControl* control)
	{
		*(int*)((byte*)control + 40) = 0;
		*(int*)((byte*)control + 44) = 1;
		*(int*)((byte*)control + 48) = 0;
		*(int*)((byte*)control + 120) = 2;
		// The slot intervals sit at offsets 52, 61, 70, 79 and 88, each followed by five
		// temperature bytes.
		byte* pItem = (byte*)control + 60;
		byte* pTable = (byte*)control + 56;
		uint itemCount = 5;
		// The five iterations clear each 9-byte history slot: its interval and all five
		// temperatures. pItem runs four bytes ahead of pTable to reach the last two.
		do
		{
			*(int*)(pTable - 4) = 0;
			pTable[0] = 0;
			pTable[2] = 0;
			pTable[1] = 0;
			*(pItem - 1) = 0;
			pItem[0] = 0;
			pTable += 9;
			pItem += 9;
			--itemCount;
		} while (itemCount > 0);
		return 0;
	}

	/// <summary>
	/// E_FAIL from bdo returns 0 without calling bec. A handle equal to -1 gives 0, and the handle
	/// is closed in both remaining cases.
	/// </summary>
	internal static unsafe int ThermalControlStart(CAtmThermalControl* control)
	{
		int bSuccess = 1;
		if (-2147467259 == bdo(control))
			return 0;
		void* hThread = bec(control);
		if ((IntPtr)hThread == new IntPtr(-1))
			bSuccess = 0;
		CloseHandle(hThread);
		return bSuccess;
	}

	internal static unsafe int ThermalControlSignalAcEvent(CAtmThermalControl* control)
	{
		// A handle value of uint.MaxValue means there is no event, and then the method returns 0.
		uint m_hEvtAcInt = (uint)*(int*)((byte*)control + 16);
		if (uint.MaxValue != m_hEvtAcInt)
		{
			SetEvent(m_hEvtAcInt);
			// Waits 50 ms after signalling. The power-speed variant does not wait.
			Sleep(50u);
			return 1;
		}
		return 0;
	}

	internal static unsafe int ThermalControlSignalPowerSpeedEvent(CAtmThermalControl* control)
	{
		uint m_hEvtPwrSpeedInt = (uint)*(int*)((byte*)control + 24);
		if (uint.MaxValue != m_hEvtPwrSpeedInt)
		{
			SetEvent(m_hEvtPwrSpeedInt);
			return 1;
		}
		return 0;
	}

	internal static unsafe int ThermalControlFanCommand(CAtmThermalControl* control, uint dwFanCtrlCmd, uint* dwActionStatus)
	{
		return bdb((CAtmDriverLibrary*)((byte*)control + 4), dwFanCtrlCmd, dwActionStatus);
	}

	internal static unsafe int ThermalControlSetSpeedStep(
	  CAtmThermalControl* control,
	  uint dwSpeedStep,
	  uint* pCpuSSCapability)
	{
		// When bit 0x80 of the capability word is clear, the driver gets 0 instead of the
		// requested step.
		if ((*(int*)pCpuSSCapability & 0x80) == 0)
			return bde(
			  (CAtmDriverLibrary*)((byte*)control + 4),
			  0u,
			  pCpuSSCapability);
		return bde(
		  (CAtmDriverLibrary*)((byte*)control + 4),
		  dwSpeedStep,
		  pCpuSSCapability);
	}

	internal static unsafe int ThermalControlGetTemperatureMargin(
	  CAtmThermalControl* control,
	  _SYSTEM_TEMPERATURES_DATA* pSysCurTemps)
	{
		int returnValue = 0;
		byte* curTemps = (byte*)pSysCurTemps;
		// The limit row starts at offset 97 plus 5 times the active index, and tab3 reads byte 100
		// of that row. For example, with index 1 the limits sit at 102 to 106.
		int activeTabIdx = *(int*)((byte*)control + 44);
		byte* pActTable = (byte*)control + activeTabIdx * 5;
		int tab0CurTempDiff = pActTable[97] - curTemps[0];
		int tab1CurTempDiff = pActTable[98] - curTemps[1];
		int tab2CurTempDiff = pActTable[99] - curTemps[2];
		int tab3CurTempDiff = *((byte*)control + (activeTabIdx + 20) * 5) - curTemps[3];
		int tab4CurTempDiff = pActTable[101] - curTemps[4];
		// The byte at +124 sets how many sensors take part, and the result is the smallest
		// limit-minus-current value among them. For example, limits 90 and 85 with temperatures 70
		// and 80 and a count of 2 give min(20, 5) = 5. A count of 0 returns 0.
		byte itemNum = *((byte*)control + 124);
		if (itemNum == 1)
		{
			returnValue = tab0CurTempDiff;
		}
		else if (itemNum >= 2)
		{
			if (tab0CurTempDiff < tab1CurTempDiff)
				returnValue = tab0CurTempDiff;
			else
				returnValue = tab1CurTempDiff;
			if (itemNum >= 3)
			{
				if (tab2CurTempDiff < returnValue)
					returnValue = tab2CurTempDiff;
				if (itemNum >= 4)
				{
					if (tab3CurTempDiff < returnValue)
						returnValue = tab3CurTempDiff;
					if (itemNum >= 5 && tab4CurTempDiff < returnValue)
						returnValue = tab4CurTempDiff;
				}
			}
		}
		return returnValue;
	}

	internal static unsafe int ThermalControlRecordTemperatures(
	  CAtmThermalControl* control,
	  _SYSTEM_TEMPERATURES_DATA* pSysCurTemps)
	{
		byte* curTemps = (byte*)pSysCurTemps;
		// While the full flag is zero, the scan starts at the slot at offset 88 and moves down to
		// the first one whose interval is zero. After a reset, the first call writes slot 88, the
		// second writes 79, and the fifth writes 52 and sets the flag. If no empty slot is found,
		// it returns E_FAIL.
		if (0 == *(int*)((byte*)control + 48))
		{
			int index = 5;
			byte* hsBuffer = (byte*)control + 88;
			while (*(int*)hsBuffer != 0)
			{
				--index;
				hsBuffer -= 9;
				if (index == 0)
					return -2147467259;
			}
			// The position is index*9, so index 5 puts the interval at 88 and the temperatures at
			// 92 to 96.
			byte* lhsBuffer = (byte*)control + index * 9;
			*(int*)(lhsBuffer + 43) = *(int*)((byte*)control + 40);
			lhsBuffer[47] = curTemps[0];
			lhsBuffer[48] = curTemps[1];
			lhsBuffer[49] = curTemps[2];
			lhsBuffer[50] = curTemps[3];
			lhsBuffer[51] = curTemps[4];
			if (index == 1)
				*(int*)((byte*)control + 48) = 1;
			return 0;
		}
		// Once full, the four older slots each move 9 bytes up (79 to 88, then 70 to 79, 61 to 70
		// and 52 to 61), dropping the oldest. The newest sample is then written at 52.
		int offset = 4;
		byte* rhsBuffer = (byte*)control + 88;
		do
		{
			*(int*)rhsBuffer = *(int*)(rhsBuffer - 9);
			rhsBuffer[4] = *(rhsBuffer - 5);
			rhsBuffer[5] = *(rhsBuffer - 4);
			rhsBuffer[6] = *(rhsBuffer - 3);
			rhsBuffer[7] = *(rhsBuffer - 2);
			rhsBuffer[8] = *(rhsBuffer - 1);
			--offset;
			rhsBuffer -= 9;
		} while (offset > 0);
		*(int*)((byte*)control + 52) = *(int*)((byte*)control + 40);
		*((byte*)control + 56) = curTemps[0];
		*((byte*)control + 57) = curTemps[1];
		*((byte*)control + 58) = curTemps[2];
		*((byte*)control + 59) = curTemps[3];
		*((byte*)control + 60) = curTemps[4];
		return 0;
	}

	/// <summary>
	/// Returns E_FAIL until the history is full.
	/// </summary>
	internal static unsafe int ThermalControlGetTemperatureTrend(CAtmThermalControl* control)
	{
		byte* buffer = (byte*)control;
		if (0 == *(int*)(buffer + 48))
			return -2147467259;
		uint m_uTag1TimeItvl = (uint)*(int*)(buffer + 61);
		uint m_uTag0TimeItvl = (uint)*(int*)(buffer + 52);
		uint m_uTag4TimeItvl = (uint)*(int*)(buffer + 88);
		uint m_uTag3TimeItvl = (uint)*(int*)(buffer + 79);
		uint m_uTag2TimeItvl = (uint)*(int*)(buffer + 70);
		// Only the first temperature of each slot is used, weighted by that slot's interval. The
		// two newest slots are averaged against the three oldest.
		uint recentSum = buffer[56] * m_uTag0TimeItvl + buffer[65] * m_uTag1TimeItvl;
		uint olderSum = buffer[74] * m_uTag2TimeItvl + buffer[83] * m_uTag3TimeItvl + buffer[92] * m_uTag4TimeItvl;
		float fTgtValue = (float)((double)(float)recentSum / (float)(m_uTag0TimeItvl + m_uTag1TimeItvl) - (double)(float)olderSum / (float)(m_uTag2TimeItvl + m_uTag3TimeItvl + m_uTag4TimeItvl));
		// For example, newest readings of 60 and 60 against older readings of 58, 58 and 58 give a
		// difference of 2, so the result is 1. Differences within plus or minus 0.75 return 0.
		if (fTgtValue > 0.75f)
			return 1;
		if (-fTgtValue > 0.75f)
			return -1;
		return 0;
	}

	internal static unsafe AFX_MSGMAP* SliderGetMessageMap(CBitmapSlider* slider) => bek();

	internal static unsafe int SliderOnEraseBackground(CBitmapSlider* slider, CDC* pDC) => 1;

	internal static unsafe void SliderSetMax(CBitmapSlider* slider, int nMax, int bRedraw)
	{
		*(int*)((byte*)slider + 84) = nMax;
		if (bRedraw != 0)
			cmm((CWnd*)slider, 1);
	}

	internal static unsafe void SliderSetMin(CBitmapSlider* slider, int nMin, int bRedraw)
	{
		*(int*)((byte*)slider + 88) = nMin;
		if (bRedraw != 0)
			cmm((CWnd*)slider, 1);
	}

	/// <summary>
	/// Min is set without a redraw, so at most one repaint follows, as asked for by the caller.
	/// </summary>
	internal static unsafe void SliderSetRange(
	  CBitmapSlider* slider,
	  int nMin,
	  int nMax,
	  int bRedraw)
	{
		SliderSetMin(slider, nMin, 0);
		SliderSetMax(slider, nMax, bRedraw);
	}

	/// <summary>
	/// Clamps to max first and then to min, so min wins if min is above max. With a range of 0 to
	/// 100, 150 becomes 100 and -5 becomes 0. It always redraws.
	/// </summary>
	internal static unsafe void SliderSetPos(CBitmapSlider* slider, int nPos)
	{
		*(int*)((byte*)slider + 92) = nPos;
		int m_nMax = *(int*)((byte*)slider + 84);
		if (nPos > m_nMax)
			*(int*)((byte*)slider + 92) = m_nMax;
		int m_nMin = *(int*)((byte*)slider + 88);
		if (*(int*)((byte*)slider + 92) < m_nMin)
			*(int*)((byte*)slider + 92) = m_nMin;
		cmm((CWnd*)slider, 1);
	}

	internal static unsafe void SliderOnLButtonUp(
	  CBitmapSlider* slider,
	  uint nFlags,
	  CPoint point)
	{
		// Does nothing, not even the cmy call, while the int at +204 is zero.
		if (*(int*)((byte*)slider + 204) != 0)
		{
			ReleaseCapture();
			*(int*)((byte*)slider + 188) = 0;
			cmm((CWnd*)slider, 1);
			// Posts message 10450 with cnb's value as wParam and the final position as lParam.
			PostMessageW(cmn(cna((CWnd*)slider)), 10450u, (uint)cnb((CWnd*)slider), *(int*)((byte*)slider + 92));
			cmy((CWnd*)slider, nFlags, point);
		}
	}

	/// <summary>
	/// Maps the position linearly onto the track, minus both end offsets and the thumb, and then
	/// adds half the thumb. The int at +160 selects the vertical fields. Horizontal example: width
	/// 200, offsets of 10 and 10, thumb 20 and range 0 to 100 give a track of 160, so position 50
	/// gives 10 + 10 + 80 = 100.
	/// </summary>
	internal static unsafe int SliderPosToPixel(CBitmapSlider* slider, int nPos)
	{
		byte* s = (byte*)slider;
		int m_nMin = *(int*)(s + 88);
		int m_nMax = *(int*)(s + 84);
		if (*(int*)(s + 160) != 0)
		{
			int m_nHigherOffset = *(int*)(s + 140);
			int m_iThumbHeight = *(int*)(s + 128);
			return m_iThumbHeight / 2 + (m_nHigherOffset + (int)((double)(nPos - m_nMin) / (double)(m_nMax - m_nMin) * (*(int*)(s + 120) - *(int*)(s + 144) - m_iThumbHeight - m_nHigherOffset)));
		}
		int m_nLeftOffset = *(int*)(s + 132);
		int m_iThumbWidth = *(int*)(s + 124);
		return m_iThumbWidth / 2 + (m_nLeftOffset + (int)((double)(nPos - m_nMin) / (double)(m_nMax - m_nMin) * (*(int*)(s + 116) - *(int*)(s + 136) - m_iThumbWidth - m_nLeftOffset)));
	}

	/// <summary>
	/// This is the inverse of SliderPosToPixel, truncated toward zero. Using the same numbers,
	/// pixel 100 gives (100 - 10 - 10) / 160 * 100 = 50.
	/// </summary>
	internal static unsafe int SliderPixelToPos(CBitmapSlider* slider, int nPixel)
	{
		byte* s = (byte*)slider;
		int m_nMin = *(int*)(s + 88);
		int m_nMax = *(int*)(s + 84);
		if (*(int*)(s + 160) != 0)
		{
			int m_iThumbHeight = *(int*)(s + 128);
			int m_nHigherOffset = *(int*)(s + 140);
			return (int)((double)(nPixel - m_iThumbHeight / 2 - m_nHigherOffset) / (double)(*(int*)(s + 120) - *(int*)(s + 144) - m_nHigherOffset - m_iThumbHeight) * (m_nMax - m_nMin) + m_nMin);
		}
		int m_iThumbWidth = *(int*)(s + 124);
		int m_nLeftOffset = *(int*)(s + 132);
		return (int)((double)(nPixel - m_iThumbWidth / 2 - m_nLeftOffset) / (double)(*(int*)(s + 116) - *(int*)(s + 136) - m_nLeftOffset - m_iThumbWidth) * (m_nMax - m_nMin) + m_nMin);
	}

	internal static unsafe void SliderDrawBitmap(
	  CBitmapSlider* slider,
	  CDC* pDC,
	  int xStart,
	  int yStart,
	  int wWidth,
	  int wHeight,
	  CDC* pTmpDC,
	  int xSource,
	  int ySource,
	  CBitmap* bmMask,
	  int bTransparent)
	{
		// The opaque path copies with raster operation 13369376, which is SRCCOPY in GDI. The
		// transparent path hands the mask to bfc.
		if (bTransparent != 0)
			bfc(
			  slider,
			  pDC,
			  xStart,
			  yStart,
			  wWidth,
			  wHeight,
			  pTmpDC,
			  xSource,
			  ySource,
			  bmMask);
		else
			cnn(
			  pDC,
			  xStart,
			  yStart,
			  wWidth,
			  wHeight,
			  pTmpDC,
			  xSource,
			  ySource,
			  13369376u);
	}

	internal static unsafe uint SliderOnGetDlgCode(CBitmapSlider* slider)
	{
		// Returns 4 unless Tab is held down, in which case it returns cms's value.
		if (GetKeyState(9) >= 0)
			return 4u;
		return cms((CWnd*)slider);
	}

	internal static unsafe void SliderOnKeyDown(CBitmapSlider* slider, uint nChar, uint nRepCnt, uint nFlags)
	{
		byte* s = (byte*)slider;
		if (*(int*)(s + 204) != 0)
		{
			bool bMoved = true;
			// Virtual-key codes from 33 upward are handled as follows. Page Up and Page Down move
			// by the step at +96. End and Home jump to max and min. Left/Up and Right/Down move by
			// 1. Every move is clamped by SliderSetPos.
			switch ((int)nChar - 33)
			{
			case 0:
				SliderSetPos(slider, *(int*)(s + 92) - *(int*)(s + 96));
				break;
			case 1:
				SliderSetPos(slider, *(int*)(s + 96) + *(int*)(s + 92));
				break;
			case 2:
				SliderSetPos(slider, *(int*)(s + 84));
				break;
			case 3:
				SliderSetPos(slider, *(int*)(s + 88));
				break;
			case 4:
			case 5:
				SliderSetPos(slider, *(int*)(s + 92) - 1);
				break;
			case 6:
			case 7:
				SliderSetPos(slider, *(int*)(s + 92) + 1);
				break;
			default:
				bMoved = false;
				break;
			}
			// Message 10449 is posted only for handled keys, but cmr runs for every key while the
			// slider is enabled.
			if (bMoved)
				PostMessageW(cmn(cna((CWnd*)slider)), 10449u, (uint)cnb((CWnd*)slider), *(int*)(s + 92));
			cmr((CWnd*)slider, nChar, nRepCnt, nFlags);
		}
	}

	internal static unsafe void SliderOnKillFocus(CBitmapSlider* slider, CWnd* pNewWnd)
	{
		cmq((CWnd*)slider, pNewWnd);
		*(int*)((byte*)slider + 192) = 0;
		cmm((CWnd*)slider, 1);
	}

	internal static unsafe void SliderOnSetFocus(CBitmapSlider* slider, CWnd* pOldWnd) { }

	/// <summary>
	/// After cmp, each of the nine GDI objects at 208 to 272, spaced 8 bytes apart, is passed to
	/// clf.
	/// </summary>
	internal static unsafe void SliderOnDestroy(CBitmapSlider* slider)
	{
		cmp((CWnd*)slider);
		clf((CGdiObject*)((byte*)slider + 240));
		clf((CGdiObject*)((byte*)slider + 248));
		clf((CGdiObject*)((byte*)slider + 256));
		clf((CGdiObject*)((byte*)slider + 264));
		clf((CGdiObject*)((byte*)slider + 272));
		clf((CGdiObject*)((byte*)slider + 208));
		clf((CGdiObject*)((byte*)slider + 216));
		clf((CGdiObject*)((byte*)slider + 224));
		clf((CGdiObject*)((byte*)slider + 232));
	}

	internal static unsafe CRuntimeClass* GetCalDiagRuntimeClass() => cmi();

	internal static unsafe void CalDiagDoDataExchange(CCalDiag* dialog, CDataExchange* pDX)
	{
		cme((CWnd*)dialog, pDX);
		// Binds IDs 1257 to 1263 to seven controls spaced 84 bytes apart from +1100. For example,
		// i = 6 binds 1263 at +1604.
		uint i = 0;
		byte* pControl = (byte*)dialog + 1100;
		do
		{
			DDX_Control(pDX, (int)i + 1257, (CWnd*)pControl);
			++i;
			pControl += 84;
		} while (i < 7);
		DDX_Control(pDX, 1264, (CWnd*)((byte*)dialog + 772));
		DDX_Control(pDX, 1265, (CWnd*)((byte*)dialog + 444));
		DDX_Control(pDX, 1266, (CWnd*)((byte*)dialog + 116));
	}

	internal static unsafe AFX_MSGMAP* CalDiagGetMessageMap(CCalDiag* dialog) => bfp();

	internal static unsafe void ExceptionLinkCleanup(AFX_EXCEPTION_LINK* link) => AfxTryCleanup();

	internal static unsafe CRuntimeClass* GetCalDiagPRuntimeClass() => cmi();

	internal static unsafe void CalDiagPDoDataExchange(CCalDiagP* dialog, CDataExchange* pDX)
	{
		cme((CWnd*)dialog, pDX);
		DDX_Control(pDX, 1267, (CWnd*)((byte*)dialog + 444));
		DDX_Control(pDX, 1271, (CWnd*)((byte*)dialog + 772));
		DDX_Control(pDX, 1268, (CWnd*)((byte*)dialog + 1100));
		DDX_Control(pDX, 1269, (CWnd*)((byte*)dialog + 116));
	}

	internal static unsafe AFX_MSGMAP* CalDiagPGetMessageMap(CCalDiagP* dialog) => bge();

	internal static unsafe void CalDiagPOnMessage(CCalDiagP* dialog) => bgl(dialog);

	internal static unsafe void EquipmentInfoApply(CEquipmentInfo* info, _Super_Power_Saver_Data* pData, int apply)
	{
		// bgp with 1 runs in both cases, and bgr runs first only when apply is nonzero.
		if (apply != 0)
		{
			bgr(info, pData);
			bgp(info, 1, pData);
		}
		else
			bgp(info, 1, pData);
	}

	internal static unsafe int ControlHandlerInvoke(CControlHandler* handler)
	{
		bhc(handler);
		return 0;
	}

	/// <summary>
	/// Compares all 16 bytes one by one and returns 1 or 0.
	/// </summary>
	internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		byte* byLeft = (byte*)rguid1;
		byte* byRight = (byte*)rguid2;
		for (int i = 0; i < 16; i++)
		{
			if (byLeft[i] != byRight[i])
				return 0;
		}
		return 1;
	}

	internal static unsafe int InteractionApplyPowerScheme(
	  CInteraction* interaction,
	  _GUID* pGuid,
	  _POWER_SCHEME_DATA* pPowerSchemeData,
	  [MarshalAs(UnmanagedType.U1)] bool fApply)
	{
		biz((CDriverLibrary*)((byte*)interaction + 36));
		// Checks the two ints at offsets 40 and 44 of the scheme data. A multiple of 1000 from 0
		// to 10000 is replaced by the byte at interaction+50 minus value/1000. For example, 3000
		// reads +47 and 10000 reads +40, and other values stay unchanged.
		for (int offset = 40; offset <= 44; offset += 4)
		{
			int* pSetting = (int*)((byte*)pPowerSchemeData + offset);
			uint domain = (uint)*pSetting;
			if (domain <= 10000u && domain % 1000u == 0u)
				*pSetting = *((byte*)interaction + 50 - (int)(domain / 1000u));
		}
		return bhf((CControlHandler*)((byte*)interaction + 8), pGuid, pPowerSchemeData, fApply);
	}

	internal static unsafe int DropListSetCurrent(CDropList* list, int data)
	{
		byte* d = (byte*)list;
		// Accepts 0 to the count stored at +256. Data 0 gives index -1.
		if (data >= 0 && data <= *(int*)(d + 256))
		{
			int nIndex = data - 1;
			*(int*)(d + 268) = nIndex;
			cos((ATL.v*)(d + 280), (ATL.v*)(d + 280 + data * 4));
			// Above 4, the selection is pinned to row 3 of the view, so data 6 gives top 2, row 3
			// and index 5. Otherwise the top is 0 and the row equals the index. The pairs at
			// 248/260 and 272/276 hold the same values.
			if (data > 4)
			{
				int nTop = data - 4;
				*(int*)(d + 272) = nTop;
				*(int*)(d + 276) = 3;
				*(int*)(d + 248) = nTop;
				*(int*)(d + 260) = 3;
			}
			else
			{
				*(int*)(d + 248) = 0;
				*(int*)(d + 260) = nIndex;
				*(int*)(d + 272) = 0;
				*(int*)(d + 276) = nIndex;
			}
			CWnd* pWnd = (CWnd*)(d + 120);
			if (cmn(pWnd) != null)
				cmm(pWnd, 0);
			if (cmn((CWnd*)list) != null)
				cmm((CWnd*)list, 0);
		}
		else
		{
			*(int*)(d + 248) = 0;
			*(int*)(d + 260) = 0;
			*(int*)(d + 272) = 0;
			*(int*)(d + 276) = 0;
			CWnd* pWnd = (CWnd*)(d + 120);
			if (cmn(pWnd) != null)
				cmm(pWnd, 0);
			if (cmn((CWnd*)list) != null)
				cmm((CWnd*)list, 0);
		}
		return 1;
	}

	/// <summary>
	/// Returns the first index whose value is at least nTime, or nSize if there is none. With {10,
	/// 20, 30}, 15 gives 1 and 35 gives 3.
	/// </summary>
	internal static unsafe int FindTimeIndex(uint nTime, uint* vnValue, uint nSize)
	{
		for (uint i = 0; i < nSize; ++i)
		{
			if (nTime <= vnValue[i])
				return (int)i;
		}
		return (int)nSize;
	}

	/// <summary>
	/// Needs an exact match, and an empty array returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainsTime(uint nTime, uint* vnValue, uint nSize)
	{
		for (uint i = 0; i < nSize; ++i)
		{
			if (nTime == vnValue[i])
				return true;
		}
		return false;
	}
}
