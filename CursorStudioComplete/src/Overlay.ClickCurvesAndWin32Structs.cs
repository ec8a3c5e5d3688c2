/*
 * Gives the overlay's animated effects their curve shapes as paired X and Y functions of a
 * parameter u, which usually runs from 0 to 1, and declares the Win32 structs the overlay passes
 * to native calls. Each curve class reads shared timing, energy or hit objects through reference
 * fields, so callers must fill those holders before sampling, and every sample reflects their
 * current values. Angles use 6.2832 as one full turn, with 12.566 and 25.1328 as two and four
 * turns and 3.1416 as a half turn.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CursorStudioComplete {
internal sealed partial class Overlay : Form {

  private sealed partial class oe {
    /// <summary>
    /// Traces a knot on a torus, with 3 turns around and 5 through, spins it by cbk.t and cbk.seed,
    /// tilts it, then applies a perspective divide. The point's length stays under about 1.58, so
    /// the divisor stays at least about 2.62 and never reaches zero, and the perspective factor
    /// lies between roughly 0.55 and 1.22.
    /// </summary>
    void knotPoint(double u, out double x, out double y){
      var a = u*6.2832;
      var ring = 2d + Math.Cos(5d*a);
      var px = ring*Math.Sin(3d*a)*0.5;
      var py = ring*Math.Cos(3d*a)*0.5;
      var pz = -Math.Sin(5d*a)*0.5;
      var spin = cbk.t*5d + cbk.seed;
      var tilt = cbk.t*3d + 0.5;
      var depth = pz*Math.Cos(spin) - py*Math.Sin(spin);
      var perspective = 3.2/(4.2 - (px*Math.Sin(tilt) + depth*Math.Cos(tilt)));
      x = (px*Math.Cos(tilt) - depth*Math.Sin(tilt))*perspective*qR;
      y = (py*Math.Cos(spin) + pz*Math.Sin(spin))*perspective*qR;
    }
    /// <summary>
    /// Each accessor recomputes the whole projected point and discards the other coordinate.
    /// </summary>
    public double knotX(double u){ double x, y; knotPoint(u, out x, out y); return x; }
    public double knotY(double u){ double x, y; knotPoint(u, out x, out y); return y; }
    public double knotX2(double u){ return knotX(u); }
  }

  private sealed class EpicycleCurve {
    public Overlay.od scope;
    public double qe;
    public double qS;
    public double qrt;
    /// <summary>
    /// Sums two circles of radius 5 and 3, the second turning 1.25 times as fast, so at u=0 the
    /// point is (8, 0). With qe=1, u from 0 to 1 sweeps four turns of the first circle.
    /// </summary>
    double wheelX(double u){ return 5d*Math.Cos(u*25.1328*qe) + 3d*Math.Cos(1.25*u*25.1328*qe); }
    double wheelY(double u){ return 5d*Math.Sin(u*25.1328*qe) - 3d*Math.Sin(1.25*u*25.1328*qe); }
    /// <summary>
    /// Rotates the wheel point by qrt and scales it by qS.
    /// </summary>
    public double pointX(double u){ return wheelX(u)*Math.Cos(qrt)*qS - wheelY(u)*Math.Sin(qrt)*qS; }
    public double pointY(double u){ return wheelX(u)*Math.Sin(qrt)*qS + wheelY(u)*Math.Cos(qrt)*qS; }
    public double pointX2(double u){ return pointX(u); }
    public double pointY2(double u){ return pointY(u); }
  }

  private sealed class WavyRay {
    public Overlay.od scope;
    public double qa;
    public double qL;
    public double qwv;
    /// <summary>
    /// The phase shifts with scope.i and scope.t, so rays with different i wave out of step.
    /// </summary>
    double wobble(double u){ return Math.Sin(u*9d + scope.i + scope.t*6d); }
    /// <summary>
    /// At u=0 the point sits at the origin, and the sideways wobble grows linearly with u, so the
    /// ray fans out toward its tip.
    /// </summary>
    public double pointX(double u){ return Math.Cos(qa)*qL*u - Math.Sin(qa)*wobble(u)*qwv*u; }
    public double pointY(double u){ return Math.Sin(qa)*qL*u + Math.Cos(qa)*wobble(u)*qwv*u; }
  }

  private sealed class SpikyRing {
    public Overlay.od scope;
    public double qe;
    double angle(double u){ return u*6.2832 + -scope.t*5d; }
    /// <summary>
    /// Multiplying the sine by 3 and clamping to [-1, 1] flattens each peak, giving 12 blunt spikes
    /// per turn. With qe=1 the base radius is 16, so the radius swings between 13.44 and 18.56.
    /// </summary>
    double radius(double u){ return (12d + qe*4d)*(1d + 0.16*Math.Max(-1d, Math.Min(1d, Math.Sin(u*6.2832*12d)*3d))); }
    public double pointX(double u){ return Math.Cos(angle(u))*radius(u); }
    public double pointY(double u){ return Math.Sin(angle(u))*radius(u); }
  }

  private sealed class SpikyRingAt {
    public Overlay.SpikyRing ring;
    public Overlay.od scope;
    public double qR;
    public double qx;
    public double qy;
    public double qrot;
    /// <summary>
    /// Uses the same clamped-spike rule as SpikyRing but with 9 spikes around the centre (qx, qy),
    /// starting at angle qrot.
    /// </summary>
    double radius(double u){ return qR*(1d + 0.16*Math.Max(-1d, Math.Min(1d, Math.Sin(u*6.2832*9d)*3d))); }
    public double pointX(double u){ return qx + Math.Cos(u*6.2832 + qrot)*radius(u); }
    public double pointY(double u){ return qy + Math.Sin(u*6.2832 + qrot)*radius(u); }
  }

  private sealed class TimeSeed {
    public double t;
    public double seed;
  }

  private sealed class RoseCurve {
    public Overlay.TimeSeed timing;
    public double qe;
    /// <summary>
    /// The radius runs from -28 to 28, and negative values put the point on the opposite side of
    /// the origin, which forms the petals.
    /// </summary>
    double petal(double u){ return 28d*Math.Cos(5d*u*6.2832*qe); }
    public double pointX(double u){ return Math.Cos(u*6.2832*qe + timing.seed)*petal(u); }
    public double pointY(double u){ return Math.Sin(u*6.2832*qe + timing.seed)*petal(u); }
  }

  private sealed class LogSpiral {
    public Overlay.TimeSeed timing;
    public double qe;
    public double qS;
    public double qrt;
    /// <summary>
    /// The reach grows exponentially with the swept angle. At u=0 it is 0.04*qS, and with qe=1 at
    /// u=1 it is about 1.88*qS.
    /// </summary>
    double reach(double u){ return Math.Exp(0.30635*u*12.566*qe)*0.04*qS; }
    double angle(double u){ return u*12.566*qe + qrt; }
    public double pointX(double u){ return reach(u)*Math.Cos(angle(u)); }
    public double pointY(double u){ return reach(u)*Math.Sin(angle(u)); }
    public double pointX2(double u){ return pointX(u); }
    public double pointY2(double u){ return pointY(u); }
    /// <summary>
    /// Adds a half turn to draw the mirrored second arm of the spiral.
    /// </summary>
    public double oppositeX(double u){ return reach(u)*Math.Cos(angle(u) + 3.1416); }
    public double oppositeY(double u){ return reach(u)*Math.Sin(angle(u) + 3.1416); }
  }

  private sealed class RadiusScope {
    public double qR;
  }

  private sealed class TiltedRingFx {
    public Overlay.RadiusScope radius;
    public Overlay.TimeSeed timing;
    public double qtp;
    /// <summary>
    /// Ranges from 1.45 at u=0 to 0.55 at u=0.5.
    /// </summary>
    double bulge(double u){ return 1d + 0.45*Math.Cos(u*6.2832); }
    /// <summary>
    /// The tilt oscillates between 0.95 and 1.35 radians over time.
    /// </summary>
    double tilt(){ return 1.15 + Math.Sin(timing.t*4d)*0.2; }
    public double pointX(double u){ return bulge(u)*Math.Cos(qtp)*radius.qR; }
    public double pointY(double u){ return (bulge(u)*Math.Sin(qtp)*Math.Cos(tilt()) - 0.45*Math.Sin(u*6.2832)*Math.Sin(tilt()))*radius.qR; }
  }

  private sealed class HitPoint {
    public double hx;
    public double hy;
  }

  private sealed class HitRay {
    public Overlay.HitPoint hit;
    public Overlay.TimeSeed timing;
    public double ca;
    public double cl;
    /// <summary>
    /// The angle sways up to 0.3 radians either side of ca as u grows.
    /// </summary>
    double angle(double u){ return ca + Math.Sin(u*4d)*0.3; }
    /// <summary>
    /// The ray starts at the hit point and reaches length cl at u=1.
    /// </summary>
    public double pointX(double u){ return hit.hx + Math.Cos(angle(u))*cl*u; }
    public double pointY(double u){ return hit.hy + Math.Sin(angle(u))*cl*u; }
  }

  private sealed class EnergyScope {
    public double e;
  }

  private sealed class FlareRay {
    public Overlay.EnergyScope energy;
    public Overlay.TimeSeed timing;
    public double va;
    double angle(double u){ return va + Math.Sin(u*5d)*0.5; }
    /// <summary>
    /// At e=0 the reach is 12, and at e=1 it is 56.
    /// </summary>
    double reach(){ return 12d + energy.e*44d; }
    public double pointX(double u){ return Math.Cos(angle(u))*u*reach(); }
    public double pointY(double u){ return Math.Sin(angle(u))*u*reach(); }
  }

  private sealed class BurstTiming {
    public double t;
    public double seed;
  }

  private sealed class BurstVelocity {
    public double wr;
    public double vx;
    public double vy;
  }

  private sealed class BurstArm {
    public Overlay.BurstVelocity velocity;
    public Overlay.BurstTiming timing;
    public int arm;
    /// <summary>
    /// Each arm index advances the start angle by a fifth of TAU.
    /// </summary>
    double angle(double u){ return timing.seed + arm*TAU/5d + u*3.4 + timing.t*7d; }
    /// <summary>
    /// The circular term fades as 1-u², so it is gone at u=1 and the point lands exactly on (vx,
    /// vy). The 0.95 and 0.7 factors make the starting swirl elliptical.
    /// </summary>
    public double pointX(double u){ return velocity.vx*u*u + Math.Cos(angle(u))*velocity.wr*(1d - u*u)*0.95; }
    public double pointY(double u){ return velocity.vy*u*u + Math.Sin(angle(u))*velocity.wr*(1d - u*u)*0.7; }
  }

  private sealed class BurstFlower {
    public Overlay.BurstTiming timing;
    public double mr;
    /// <summary>
    /// With timing.t fixed, the outer outline has 6 lobes between 0.3 and 1.0 of mr. The inner
    /// outline has 8 lobes between 0.4 and 1.0 of its 0.6*mr scale, and the two outlines rotate in
    /// opposite directions.
    /// </summary>
    double outerPetal(double u){ return 0.65 + 0.35*Math.Cos(u*TAU*6d + timing.t*3d); }
    double innerPetal(double u){ return 0.7 + 0.3*Math.Cos(u*TAU*8d - timing.t*4d); }
    public double outerX(double u){ return Math.Cos(u*TAU)*mr*outerPetal(u); }
    public double outerY(double u){ return Math.Sin(u*TAU)*mr*outerPetal(u); }
    public double innerX(double u){ return Math.Cos(u*TAU)*mr*0.6*innerPetal(u); }
    public double innerY(double u){ return Math.Sin(u*TAU)*mr*0.6*innerPetal(u); }
  }

  private sealed class BurstEnergy {
    public double e;
  }

  private sealed class BurstSpiral {
    public Overlay.BurstEnergy energy;
    public Overlay.BurstTiming timing;
    public int arm2;
    /// <summary>
    /// Each arm2 step adds a quarter turn.
    /// </summary>
    double angle(double u){ return timing.seed + arm2*Math.PI/2d + u*5d - timing.t*8d; }
    /// <summary>
    /// With e=0.5, the reach runs from 4 at u=0 to 40 at u=1.
    /// </summary>
    double reach(double u){ return 4d + u*(14d + energy.e*44d); }
    public double pointX(double u){ return Math.Cos(angle(u))*reach(u); }
    public double pointY(double u){ return Math.Sin(angle(u))*reach(u); }
  }

  private sealed class BurstStar {
    public Overlay.BurstTiming timing;
    public double ps2;
    /// <summary>
    /// Math.Round defaults to rounding halves to even, so u=0 and u=1/32 both map to 0 and give a
    /// tip. u=1/16 maps to 1 and gives a notch.
    /// </summary>
    static bool isTip(double u){ return Math.Round(u*16d)%2d == 0d; }
    public double outerX(double u){ return Math.Cos(u*TAU + timing.seed)*(isTip(u) ? 30 : 18)*ps2; }
    public double outerY(double u){ return Math.Sin(u*TAU + timing.seed)*(isTip(u) ? 30 : 18)*ps2; }
    public double innerX(double u){ return Math.Cos(u*TAU + timing.seed + 0.2)*(isTip(u) ? 22 : 14)*ps2; }
    public double innerY(double u){ return Math.Sin(u*TAU + timing.seed + 0.2)*(isTip(u) ? 22 : 14)*ps2; }
  }

  /// <summary>
  /// The four bytes follow the Win32 BLENDFUNCTION field order: blend op, flags, constant alpha,
  /// alpha format.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  private struct BLENDFUNCTION {
    public byte Op;
    public byte Flags;
    public byte Alpha;
    public byte Format;
  }

  private struct RECT {
    public int L;
    public int T;
    public int R;
    public int B;
  }

  /// <summary>
  /// Fields follow the Win32 GUITHREADINFO layout, and Size must hold the struct's byte size before
  /// the native call.
  /// </summary>
  private struct GuiThreadInfo {
    public int Size;
    public uint Flags;
    public IntPtr Active;
    public IntPtr Focus;
    public IntPtr Capture;
    public IntPtr MenuOwner;
    public IntPtr MoveSize;
    public IntPtr Caret;
    public Overlay.RECT CaretRect;
  }

  private struct BITMAPINFOHEADER {
    public uint Size;
    public int W;
    public int H;
    public ushort Planes;
    public ushort Bits;
    public uint Compression;
    public uint ImageSize;
    public int XPels;
    public int YPels;
    public uint Used;
    public uint Important;
  }

  /// <summary>
  /// Win32 GetLastInputInfo reads Size as the struct's byte size, so it must be set first. Time
  /// receives a tick count.
  /// </summary>
  private struct LASTINPUTINFO {
    public uint Size;
    public uint Time;
  }

  private struct Particle {
    public float X;
    public float Y;
    public float VX;
    public float VY;
    public float G;
    public float Rot;
    public float Size;
    public float Seed;
    public long Time;
    public string Kind;
  }

  private struct RECTI {
    public int L;
    public int T;
    public int R;
    public int B;
  }

  /// <summary>
  /// Fields follow the Win32 UPDATELAYEREDWINDOWINFO order, and the pointer fields refer to
  /// separately held point, size, blend and dirty-rect data.
  /// </summary>
  private struct UPDATELAYEREDWINDOWINFO {
    public uint Size;
    public IntPtr DstDc;
    public IntPtr PDst;
    public IntPtr PSize;
    public IntPtr SrcDc;
    public IntPtr PSrc;
    public uint Key;
    public IntPtr PBlend;
    public uint Flags;
    public IntPtr PDirty;
  }
  }
}
