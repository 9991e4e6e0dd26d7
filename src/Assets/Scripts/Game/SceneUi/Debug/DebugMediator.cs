/*
 * Runs a debug overlay that shows frame rate and heap memory. Init finds the two labels and starts
 * an FPS window. Update averages the frame rate over half-second windows and refreshes the memory
 * label every frame. Assert logs a failed condition together with the caller's file and line.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine.Profiling;

public class DebugMediator : BaseMediator
{

    public DebugMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_debug");
    }

    private CLabel lblFps;
    private CLabel lblMem;
    private int m_frames = 0;
    private float m_timeleft;
    private float m_accum = 0;
    protected override void Init()
    {
        SetFix(155);
        SetMaskActive(false);
        lblFps = panel.GetCom("(Label)lblFps") as CLabel;
        lblMem = panel.GetCom("(Label)lblMem") as CLabel;
        ResetFps();
    }

    public override void Update(float deltaTime)
    {
        m_timeleft -= deltaTime;
        // Each frame adds its instantaneous rate scaled by timeScale. For example, 30 frames of
        // 1/60 s at timeScale 1 sum to 1800, and 1800 / 30 shows FPS:60.00.
        m_accum += Time.timeScale / deltaTime;
        ++m_frames;
        // Interval ended - update GUI text and start new interval
        if (m_timeleft <= 0)
        {
            // display two fractional digits (f2 format)
            lblFps.Text = "FPS:" + (m_accum / m_frames).ToString("f2");
            ResetFps();
        }
        lblMem.Text = "Mem:" + GetUsedMemoryMB().ToString("f2") + "MB";
    }

    private void ResetFps()
    {
        m_timeleft = .5f;
        m_accum = 0;
        m_frames = 0;
    }

    public float GetUsedMemoryMB()
    {
        // usedHeapSizeLong is in bytes, and dividing by 1048576 converts it to MiB, so 104857600
        // bytes shows as 100.00MB.
        return (float)Profiler.usedHeapSizeLong / 1048576f;
    }

    public static void Assert(bool condition, string msg)
    {
        if (condition == false)
        {
            // Frame 1 is the method that called Assert. Its file name and line are only available
            // when debug symbols are present.
            StackFrame frame = new StackFrame(1, true);
            string file = frame.GetFileName();
            int lineNum = frame.GetFileLineNumber();

            Debug.LogError("Assertion Failed!! " + msg + " - File: "
            + file + " Line: " + lineNum);
        }
    }
}
