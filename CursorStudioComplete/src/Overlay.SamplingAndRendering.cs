using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Diagnostics.CodeAnalysis;
namespace CursorStudioComplete {
sealed partial class Overlay:Form{
 Point SaverPath(){Rectangle r=Screen.FromPoint(saverFrozen).Bounds;double t=saverT,x,y;
  switch(SaverStyle){
   case"bounce":x=.06+.88*STri(t*.15);y=.08+.84*STri(t*.21);break;
   case"dvd":x=.03+.94*STri(t*.16);y=.04+.92*STri(t*.12);break;
   case"figure8":x=.5+.4*Math.Sin(t*.36);y=.5+.32*Math.Sin(t*.72);break;
   case"orbit":x=.5+.3*Math.Cos(t*.45)+.04*Math.Cos(t*2.2);y=.5+.36*Math.Sin(t*.45)+.04*Math.Sin(t*2.2);break;
   case"zigzag":x=.06+.88*STri(t*.08);y=.5+.36*Math.Sin(t*1.1);break;
   default:x=.5+.4*Math.Sin(t*.53+.3)*Math.Cos(t*.11)+.06*Math.Sin(t*1.7);y=.5+.37*Math.Sin(t*.71)+.07*Math.Cos(t*1.3+1);break;
  }
  return new Point((int)(r.Left+r.Width*x),(int)(r.Top+r.Height*y));}
 static bool OnSecureDesktop(){
  // While the Windows sign-in / UAC / lock screen is up, keep our
  // transparent full-screen overlay away so dragons/turrets never float
  // over the password box — just normal cursor.
  try{
  // If the input desktop cannot be opened, it is treated as the secure one. If its name cannot be
  // read, it is not.
  IntPtr hd=OpenInputDesktop(0,false,1);
  if(hd==IntPtr.Zero)return true;
  try{
   var nm=new System.Text.StringBuilder(64);
   int needed;
   // Index 2 asks for the desktop's name. The length is passed in bytes, two per character of the
   // 64-character buffer.
   if(!GetUserObjectInformation(hd,2,nm,(uint)(nm.Capacity*2),out needed))return false;
    return!string.Equals(nm.ToString(),"Default",StringComparison.OrdinalIgnoreCase);
  }finally{CloseDesktop(hd);}
  }catch{return false;}}
 bool ShellUiForeground(){
  try{
   IntPtr hw=GetForegroundWindow();if(hw==IntPtr.Zero)return false;
   uint pid;GetWindowThreadProcessId(hw,out pid);
   // The name is cached per pid. A failed lookup stays cached as empty until the foreground pid
   // changes.
   if(pid!=shPidLast){shPidLast=pid;
    try{shPidName=Process.GetProcessById((int)pid).ProcessName.ToLowerInvariant();}
    catch{shPidName="";}}
   return Array.IndexOf(ShellUi,shPidName)>=0;
  }catch{return false;}}
 static bool NativeMenuOpen(){
  // A native popup menu (Start menu, tray flyout, quick settings,
  // right-click menus) owns the thread's active menu and its own
  // mouse capture -- the overlay's WS_EX_TOPMOST + WS_EX_TOOLWINDOW
  // sit in that same always-above band, so the flyout renders BEHIND
  // our transparent click surface and looks closed.  Checked before
  // the fullscreen test because the flyout alone covers the screen.
  var gti=new GuiThreadInfo{Size=Marshal.SizeOf(typeof(GuiThreadInfo))};
  // Thread 0 means the foreground thread. 0x1C tests GUI_INMENUMODE, GUI_SYSTEMMENUMODE and
  // GUI_POPUPMENUMODE.
  return GetGUIThreadInfo(0,ref gti)&&(gti.Flags&0x1C)!=0;}
 bool ForegroundIsFullscreen(){
  try{
   IntPtr fg=GetForegroundWindow();
   // The overlay itself covers the screen, so its own window and process are excluded.
   if(fg==IntPtr.Zero||fg==Handle)return false;
   uint pid;GetWindowThreadProcessId(fg,out pid);
   if((int)pid==Process.GetCurrentProcess().Id)return false;
   var cls=new System.Text.StringBuilder(64);GetClassName(fg,cls,64);
   string cs=cls.ToString();
   // Desktop and taskbar windows fill a monitor but are not fullscreen apps.
   if(cs=="Progman"||cs=="WorkerW"||cs=="Shell_TrayWnd"
    ||cs=="Shell_SecondaryTrayWnd")return false;
   RECT fr;if(!GetWindowRect(fg,out fr))return false;
   Rectangle sc=Screen.FromHandle(fg).Bounds;
   // The rect may overhang the monitor, as maximized windows do, but must cover all of it.
   if(fr.L>sc.Left||fr.T>sc.Top||fr.R<sc.Right||fr.B<sc.Bottom)return false;
   // It fills a monitor.  Most fullscreen windows are games or
   // presentations, but a maximized browser fills a monitor too --
   // so browsers only count as fullscreen when they're showing a video.
   if(pid!=fsPidLast){fsPidLast=pid;
    try{fsPidName=Process.GetProcessById((int)pid).ProcessName.ToLowerInvariant();}
    catch{fsPidName="";}}
   if(Array.IndexOf(FsBrowsers,fsPidName)<0)return true;
   var ttl=new System.Text.StringBuilder(256);
   GetWindowText(fg,ttl,256);
   // The leading space lets keywords that begin with a space match at the start of the title.
   string t=" "+ttl.ToString().ToLowerInvariant();
   foreach(string kw in FsVideoWords)if(t.Contains(kw))return true;
   return false;
  }catch{return false;}}
 static bool BigBurst(string fx){return Array.IndexOf(BigBursts,fx)>=0;}
 static Point KeepOnScreen(Point p,int margin)
 {
  // Big one-shot strikes (PLASMA, the reticle) are centered on the
  // click: near a screen edge they'd render half off-screen.  Pull the
  // effect point inward until it fits; clicks elsewhere are unaffected.
  Rectangle s=Screen.FromPoint(p).Bounds;
  // The margin is capped at half the monitor so the clamp range never inverts. With a 72px margin
  // on a 1920-wide monitor at 0, X stays in 72..1848.
  int mx=Math.Min(margin,s.Width/2),my=Math.Min(margin,s.Height/2);
  return new Point(Math.Max(s.Left+mx,Math.Min(s.Right-mx,p.X)),
                   Math.Max(s.Top+my,Math.Min(s.Bottom-my,p.Y)));
 }
 internal Rectangle OverlayArea(){
  return MainOnly?Screen.PrimaryScreen.Bounds:SystemInformation.VirtualScreen;
 }
 internal void ApplyPerf(){
  timer.Interval=16;
 }
 static Point CurPos(){return TestMode&&TestPos!=null?TestPos():Cursor.Position;}
 /// <summary>
 /// The high bit is set while the key is held. Codes 1 and 2 are the left and right mouse buttons.
 /// </summary>
 static bool KeyDown(int k){return TestMode?(TestBtn!=null&&TestBtn(k)):(GetAsyncKeyState(k)&0x8000)!=0;}
 bool StaticIdle(Point p){
  long now=Stopwatch.GetTimestamp();
  if(p!=idleP||particles.Count>0||ripples.Count>0||history.Count>1||saverActive||down||AnimatesAtRest()){
   idleP=p;idleSinceT=now;return false;}
  if(now-idleSinceT<Stopwatch.Frequency*3/10)return false;
  // A still, idle cursor still redraws twice a second after the first 0.3s.
  if(now-idleDrawT>=Stopwatch.Frequency/2){idleDrawT=now;return false;}
  return true;
 }
 bool AnimatesAtRest(){
  var c=Settings;string tr=c.Trail??"";
  return tr.StartsWith("tent_")||tr.StartsWith("inf_")
   ||CreatureTrails.IndexOf(","+tr+",",StringComparison.Ordinal)>=0
   ||tr=="globeorbit"
   ||c.HeadCursor||BladeOn()||c.Cycle||c.CursorCycle
   ||c.Spin!="off"||c.Motion!="off"||c.Pulse||artFrames.Count>0
   ||Settings.Shape=="gunship";
 }
 void Sample(){
  long nowTA=Stopwatch.GetTimestamp();
  // The first sample assumes 16ms. dt is clamped to 0..100ms, and fstep counts 16ms frames: 40ms
  // gives 2.5.
  dtMs=lastSampleT==0?16:(nowTA-lastSampleT)*1000.0/Stopwatch.Frequency;
  lastSampleT=nowTA;
  if(dtMs>100)dtMs=100;if(dtMs<0)dtMs=0;
  fstep=dtMs/16.0;
  if(!TestMode&&++boundsCheck>=60){boundsCheck=0;Rectangle na=OverlayArea();if(na!=Bounds){Bounds=na;RefreshFrame();}}
  // Scale is clamped to 1..3. A change forces a full redraw and re-applies the system cursor at
  // the new size.
  if(!TestMode&&++scaleTick>=15){scaleTick=0;double s=PerMonitorScale?Math.Max(1,Math.Min(3,Native.ScaleAt(CurPos()))):PrimaryScale;
   if(Math.Abs(s-DrawScale)>.01){DrawScale=s;forceFull=true;if(Visible&&!Paused){try{ApplySystemCursor();}catch{}}}}
  // Travel distance, in pixels and in inches at the monitor's pixel
  // density.  Jumps of 1200px or more count as repositions, not travel.
  {Point mp=CurPos();if(haveTravel){double tdx=mp.X-lastTravel.X,tdy=mp.Y-lastTravel.Y;double td=Math.Sqrt(tdx*tdx+tdy*tdy);
   // Example: 960px at 96 ppi adds 10 inches.
   if(td>0&&td<1200){TravelPx+=td;if(!TestMode)TravelIn+=td/Native.PpiAt(mp);}}lastTravel=mp;haveTravel=true;}
  // These checks do window and process queries, so they run every 10th sample. Cursors are only
  // swapped when the result changes.
  if(!TestMode&&++fsTick>=10){fsTick=0;
   bool fs=TrayMenuOpen||OnSecureDesktop()||ShellUiForeground()||NativeMenuOpen()
    ||(AutoPauseFullscreen&&ForegroundIsFullscreen());
   if(fs!=fsPaused){fsPaused=fs;if(fs)Native.RestoreSystemCursors();else ApplySystemCursor();}}
  if(Paused||fsPaused){
   // Clears once and renders one empty frame, so nothing stays on screen while paused.
   if(history.Count>0||particles.Count>0||ripples.Count>0){history.Clear();particles.Clear();ripples.Clear();Render();}
   // down keeps tracking the button, so a press held through the pause does not fire a click on
   // resume.
   down=KeyDown(1);return;}
  Point p=CurPos();bool btnNow=KeyDown(1)||KeyDown(2);
  if(p!=lastSeenPos||btnNow){
   lastSeenPos=p;
   if(!saverActive)lastActivity=DateTime.UtcNow;
  }
  if(saverActive){
   // Any move away from the frozen point, a button, or input within 350ms ends the saver.
   if(p!=saverFrozen||btnNow||LastInputMs()<350)StopSaver();
  }else if(saverForceAt!=0&&Environment.TickCount-saverForceAt>=0){
   StartSaver(p);
  }else if(!TestMode&&SaverOn
   &&(DateTime.UtcNow-lastActivity).TotalSeconds>=SaverIdleSec
   &&LastInputMs()>=2000){
   StartSaver(p);
  }
  if(saverActive&&SaverStyle=="dvd")DvdBounce();
  if(saverActive){long ns=Stopwatch.GetTimestamp();
   // Elapsed time is capped at 0.1s, so the path does not leap after a stall.
   saverT+=Math.Min(.1,(ns-saverStamp)/(double)Stopwatch.Frequency)*.9*SaverSpeed;
   saverStamp=ns;saverPos=SaverPath();}
  // Normal operation: dragon/turret/cursor all follow the real mouse.
  // The screensaver keeps the same art flying on its scripted path.
  Point use=saverActive?saverPos:p;
  long now=Stopwatch.GetTimestamp();
  bool cur=KeyDown(1);bool edge=(down!=cur),parts=IsParticleTrail(Settings.Trail);
  if(saverActive&&dvdParty>0&&Settings.ClickEffect!="none"
   &&--dvdPartyIn<=0){dvdParty--;dvdPartyIn=7;saverClickIn=0;}
  if(saverActive&&(SaverClicks||dvdPartyIn==7)&&Settings.ClickEffect!="none"&&(saverClickIn-=fstep)<=0){
   // Measured in 16ms frames: 70..179 is about 1.1 to 2.9 seconds between scripted clicks.
   saverClickIn=70+sparkleRandom.Next(110);
   LastClickClock=(DateTime.UtcNow-born).TotalMilliseconds;
   if(Settings.ClickEffect=="dragonbreath")BreathClock=LastClickClock;
   if(Settings.ClickEffect!="dragonbreath")ripples.Add(new Ripple(
    BigBurst(Settings.ClickEffect)?KeepOnScreen(use,(int)(72*DrawScale*Math.Max(.4,Settings.ClickSize/100.0))):use,Settings.ClickEffect,
    (float)(sparkleRandom.NextDouble()*TAU)));
   if(parts)SpawnParticles(Settings.Trail,use,Amt(8),now);
  }
  if(cur&&!down){ClickCount++;
   LastClickClock=(DateTime.UtcNow-born).TotalMilliseconds;
   if(Settings.ClickEffect=="dragonbreath")BreathClock=LastClickClock;
   if(Settings.ClickEffect!="none"&&Settings.ClickEffect!="dragonbreath")ripples.Add(new Ripple(
    BigBurst(Settings.ClickEffect)?KeepOnScreen(use,(int)(72*DrawScale*Math.Max(.4,Settings.ClickSize/100.0))):use,Settings.ClickEffect,
    (float)(sparkleRandom.NextDouble()*TAU)));
   if(parts)SpawnParticles(Settings.Trail,use,Amt(8),now);}
  // With Right click effect on, a right-button press also fires the
  // click effect at the cursor.
  bool rcur=KeyDown(2);
  if(rcur&&!rightDown&&Settings.RightClick&&Settings.ClickEffect!="none")
   ripples.Add(new Ripple(BigBurst(Settings.ClickEffect)?KeepOnScreen(use,(int)(72*DrawScale*Math.Max(.4,Settings.ClickSize/100.0))):use,Settings.ClickEffect,(float)(sparkleRandom.NextDouble()*TAU)));
  rightDown=rcur;
  // Holding the left button auto-repeats the AK and wing-gun effects.
  if(cur&&down&&Settings.ClickEffect=="akfire"){if((autoMs+=dtMs)>=96){autoMs=0;
   ripples.Add(new Ripple(use,"akfire",(float)(sparkleRandom.NextDouble()*TAU)));}}
  else if(cur&&down&&Settings.ClickEffect=="wingguns"){if((autoMs+=dtMs)>=144){autoMs=0;
   ripples.Add(new Ripple(use,"wingguns",0f));}}
  else autoMs=0;
  down=cur;
  // A new trail point is recorded at most every ~14ms; in between the
  // newest point just follows the cursor.
  if(history.Count==0||!recHas||recRaw!=use){
   // Points under 1/70s old are moved instead of recorded, which caps the rate at about 70 per
   // second.
   if(history.Count>1&&recHas&&now-history[0].Time<Stopwatch.Frequency/70)MoveHead(use);
   else{RecordPoint(use);
    if(parts){if(spHas){double dx=use.X-spLastP.X,dy=use.Y-spLastP.Y;spAcc+=Math.Sqrt(dx*dx+dy*dy);}
     spLastP=use;spHas=true;
     // Spacing scales with DrawScale. Zero or negative spawns particles at every recorded point.
     if(Settings.Spacing<=0||spAcc>=Settings.Spacing*DrawScale){spAcc=0;
      SpawnParticles(Settings.Trail,use,Amt(ParticleCount(Settings.Trail)),now);}}}}
  if(!saverActive)FaceTrack(use);
  ClassicExtras(cur&&edge);
  TrimHistory(now);
  // Cursor re-application is throttled to 240 per second except on a press edge. Cycling redraws
  // on every third sample.
  if(!saverActive&&(edge||Stopwatch.GetTimestamp()-lastCurApply>=Stopwatch.Frequency/240)
   &&(Settings.Spin!="off"||Settings.Motion!="off"||Settings.Pulse
   ||edge&&Settings.Press||(artFrames.Count>1&&CurrentArtFrame()!=lastArtFrame)
   ||((Settings.CursorCycle||underArt!=null)&&++cycleTick%3==0)))ApplySystemCursor();
  for(int i=0;i<ripples.Count;i++){Ripple r=ripples[i];r.Age+=fstep;ripples[i]=r;}
  // ClickSpeed is floored at 25, so rdur is at most 4. Speed 100 makes a sniperfire live 45*1*2.2
  // = 99 frames, about 1.6s.
  double rdur=100.0/Math.Max(25,Settings.ClickSpeed);
  // plane heading from the cursor's own motion: a low-passed per-frame
  // displacement, quantized to 3° for cursor redraws.
  Point hv=lastSeenPos;
  if(hvInit){double dx=hv.X-hvPrev.X,dy=hv.Y-hvPrev.Y;
   // 0.5px dead-zone kills jitter; a 0.38 low-pass tames overshoot.
   if(dx*dx+dy*dy>0.25){hvx=hvx*.62+dx*.38;hvy=hvy*.62+dy*.38;}}
  hvPrev=hv;hvInit=true;
  // Heading is only updated when smoothed motion exceeds about 0.9px per frame. The +135 offset is
  // undone where strikes take the plane's heading.
  if(TrailBack(Settings.Shape)>0&&(hvx*hvx+hvy*hvy)>0.8){
   // step planeAng toward the motion heading along the shortest arc.
   double dang=Math.Atan2(hvy,hvx)*180/Math.PI+135;
   // Wraps the difference into [-180,180). From 350° toward 10°: ((10-350)%360+540)%360-180 = 20,
   // so it turns +20 rather than -340.
   double df=((dang-planeAng)%360+540)%360-180;   // shortest arc, signed
   // exponential ease toward the target, independent of frame rate.
   planeAng=(planeAng+df*(1-Math.Pow(0.7,fstep))+360)%360;
   // Snaps to 3° steps: 47 becomes 48, and 359 becomes 360%360 = 0.
   int qf=(int)Math.Round(planeAng/3)*3%360;
   // redraw the cursor when the quantized heading changes, at most every 16ms.
   if(qf!=planeQ&&Environment.TickCount-planeTick>=16)
    {planeTick=Environment.TickCount;planeQ=qf;ApplySystemCursor();}}
  // orbital strikes without a heading yet take the plane's heading
  // (or the motion direction).
  for(int i=0;i<ripples.Count;i++){Ripple r=ripples[i];
   if(r.Type=="missiles"||r.Type=="wingguns"||r.Type=="firebombs"
    ||r.Type=="lasercharge")
    {if(r.Seed<100)
     {r.Seed=(float)((TrailBack(Settings.Shape)>0?(planeAng-135)*Math.PI/180:Math.Atan2(hvy,hvx))+1000);ripples[i]=r;}}}
  // Cow Abduction hides the cursor during its abduct phase; re-apply
  // the system cursor whenever that phase flips.
  bool cowHidNow=false;
  // The hide window is 0.92 of 40/45 of the cow's 45*rdur*2.8 lifetime.
  foreach(Ripple q in ripples)if(q.Type=="cowabduct"&&q.Age<40.0*rdur*2.8*0.92)cowHidNow=true;
  if(cowHidNow!=cowHidden){cowHidden=cowHidNow;ApplySystemCursor();}
  ripples.RemoveAll(r=>r.Age>45.0*rdur*(
   r.Type=="sniperfire"?2.2:r.Type=="meteorimpact"?1.7:r.Type=="cowabduct"?2.8:
   r.Type=="wingguns"?1.5:r.Type=="firebombs"?2.3:r.Type=="lasercharge"?1.6:
   r.Type=="rocketlaunch"?1.9:r.Type=="missiles"?2.6:1));
  if(!StaticIdle(use))Render();
 }
 protected override CreateParams CreateParams{get{CreateParams cp=base.CreateParams;
  // Never activated, tool window, layered, click-through and topmost.
  cp.ExStyle|=0x08000080|0x00080000|0x00000020|0x00000008; // + layered + transparent + topmost
  return cp;}}
 protected override bool ShowWithoutActivation{get{return true;}}
 protected override void WndProc(ref Message m)
 {
   // 0x0021 is WM_MOUSEACTIVATE. Clicking the overlay never takes focus.
   if (m.Msg==0x0021){ m.Result=(IntPtr)MA_NOACTIVATE; return; }
   base.WndProc(ref m);
 }
 /// <summary>
 /// Left empty: all drawing goes through the layered surface, so erasing would only flicker.
 /// </summary>
 protected override void OnPaintBackground(PaintEventArgs e){}
 protected override void OnPaint(PaintEventArgs e){Render();}
 void StartTopmostKeeper()
 {
   // The timer callback runs on a pool thread, so it reads this cached handle instead of touching
   // the Form's Handle property.
   overlayHandle=Handle;
   Interlocked.Exchange(ref effectRunning,1);
   if(topmostKeeper==null)
     topmostKeeper=new System.Threading.Timer(delegate{
       // A compare-exchange of 1 with 1 is an atomic read. A tick that lands after
       // StopTopmostKeeper does nothing.
       if(Interlocked.CompareExchange(ref effectRunning,1,1)==0)return;
       // keeperBusy keeps ticks from overlapping when SetWindowPos is slower than 25ms.
       if(Interlocked.Exchange(ref keeperBusy,1)!=0)return;
       try{IntPtr h=overlayHandle;
        // 0x53 is SWP_NOSIZE|SWP_NOMOVE|SWP_NOACTIVATE|SWP_SHOWWINDOW, and -1 is HWND_TOPMOST.
        // Every 25ms this pushes the overlay back to the top of the topmost band without moving,
        // resizing or focusing it.
        if(h!=IntPtr.Zero)SetWindowPos(h,new IntPtr(-1),0,0,0,0,0x53);
       }catch{}
       finally{Interlocked.Exchange(ref keeperBusy,0);}},
       null,0,25);
   else topmostKeeper.Change(0,25);
 }
 void StopTopmostKeeper()
 {
   // The flag clears before the timer is parked, so a callback already in flight bails out.
   Interlocked.Exchange(ref effectRunning,0);
   if(topmostKeeper!=null)topmostKeeper.Change(Timeout.Infinite,Timeout.Infinite);
   overlayHandle=IntPtr.Zero;
 }
 protected override void OnFormClosed(FormClosedEventArgs e)
 {
   timer.Stop();
   StopTopmostKeeper();
   if(topmostKeeper!=null){topmostKeeper.Dispose();topmostKeeper=null;}
   ReleaseLayeredSurface();
   if(canvas!=null)canvas.Dispose();
   if(frame!=null)frame.Dispose();
   if(CursorArtwork!=null)CursorArtwork.Dispose();
   foreach(Bitmap b in artFrames)b.Dispose();artFrames.Clear();
   if(linePen!=null)linePen.Dispose();
   base.OnFormClosed(e);
 }
 void ReleaseLayeredSurface()
 {
   // The original bitmap must be selected back into memDc before the DIB is deleted, because a
   // bitmap still selected into a DC cannot be deleted.
   if(oldDib!=IntPtr.Zero&&memDc!=IntPtr.Zero)SelectObject(memDc,oldDib);
   if(dib!=IntPtr.Zero)DeleteObject(dib);
   if(memDc!=IntPtr.Zero)DeleteDC(memDc);
   if(screenDc!=IntPtr.Zero)ReleaseDC(IntPtr.Zero,screenDc);
   // Zeroing every field makes repeated calls harmless. EnsureLayeredSurface relies on this to
   // clean up after a partial allocation that threw.
   screenDc=memDc=dib=dibBits=oldDib=IntPtr.Zero;dibWidth=dibHeight=0;
 }
 void EnsureLayeredSurface(int w,int h)
 {
   if(memDc!=IntPtr.Zero&&dib!=IntPtr.Zero&&dibWidth==w&&dibHeight==h)return;
   ReleaseLayeredSurface();
   screenDc=GetDC(IntPtr.Zero);
   memDc=CreateCompatibleDC(screenDc);
   // Negative height makes a top-down DIB, with row 0 at the top. At 1920x1080 the 32-bit image is
   // 8,294,400 bytes.
   BITMAPINFOHEADER b=new BITMAPINFOHEADER();b.Size=(uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER));b.W=w;b.H=-h;
   b.Planes=1;b.Bits=32;b.Compression=0;b.ImageSize=(uint)(w*h*4);
   dib=CreateDIBSection(screenDc,ref b,0,out dibBits,IntPtr.Zero,0);
   if(screenDc==IntPtr.Zero||memDc==IntPtr.Zero||dib==IntPtr.Zero||dibBits==IntPtr.Zero)
    throw new InvalidOperationException("Could not allocate transparent overlay: "+Marshal.GetLastWin32Error());
   oldDib=SelectObject(memDc,dib);
   // -1 is HGDI_ERROR.
   if(oldDib==IntPtr.Zero||oldDib==new IntPtr(-1))
    throw new InvalidOperationException("Could not select transparent overlay bitmap: "+Marshal.GetLastWin32Error());
   dibWidth=w;dibHeight=h;
 }
 static Rectangle Union(Rectangle a,Rectangle b)
 {
   // Empty rectangles are skipped, since Rectangle.Union would otherwise stretch the result to the
   // empty one's origin.
   if(a.Width<=0||a.Height<=0)return b;if(b.Width<=0||b.Height<=0)return a;
   return Rectangle.Union(a,b);
 }
 Rectangle ContentRect(int w,int h)
 {
   Rectangle all=new Rectangle(0,0,w,h);
   // Saver art, click effects and wide trails can be drawn anywhere, so they need the whole frame.
   if(saverActive||ripples.Count>0||Array.IndexOf(WideTrails,Settings.Trail)>=0)return all;
   int minX=int.MaxValue,minY=int.MaxValue,maxX=int.MinValue,maxY=int.MinValue;bool have=false;
   // At scale 1 with Width 5, trail points get 460px of padding.
   int pad=(int)(420*DrawScale+Settings.Width*8),x,y;
   foreach(PointAge pa in history){x=pa.P.X-Left;y=pa.P.Y-Top;
    if(x<minX)minX=x;if(y<minY)minY=y;if(x>maxX)maxX=x;if(y>maxY)maxY=y;have=true;}
   if(have){minX-=pad;minY-=pad;maxX+=pad;maxY+=pad;}
   int pp=(int)(160*DrawScale);
   foreach(Particle pt in particles){
    int px=(int)pt.X-Left,py=(int)pt.Y-Top;
    if(px-pp<minX)minX=px-pp;if(py-pp<minY)minY=py-pp;
    if(px+pp>maxX)maxX=px+pp;if(py+pp>maxY)maxY=py+pp;have=true;}
   if(Settings.HeadCursor||Settings.Shape=="gunship"||Settings.Trail=="globeorbit"
    ||sharpImg!=null||BladeOn()
    ||(tntArms!=null&&Settings.Trail!=null&&Settings.Trail.StartsWith("tent_")))
   {
    int cx=lastSeenPos.X-Left,cy=lastSeenPos.Y-Top,cp=(int)(Math.Max(360,tntSeg*26+160)*DrawScale);
    // Cursor-anchored art reaches well past the pointer; tentacles
    // reach further the more segments they have.
    if(cx-cp<minX)minX=cx-cp;if(cy-cp<minY)minY=cy-cp;
    if(cx+cp>maxX)maxX=cx+cp;if(cy+cp>maxY)maxY=cy+cp;have=true;
   }
   // Empty means nothing to draw.
   if(!have)return Rectangle.Empty;
   return Rectangle.Intersect(all,Rectangle.FromLTRB(minX,minY,maxX,maxY));
 }
 bool PushDirty(POINT dst,SIZE sz,POINT src,BLENDFUNCTION blend,Rectangle upd,int w,int h)
 {
   // Native partial layered update of just the dirty rectangle.  An empty
   // or full-size rectangle, or an earlier failure, leaves the present to
   // UpdateLayeredWindow.
   if(!ulwIndirectOk||upd.Width<=0||upd.Height<=0||(upd.Width==w&&upd.Height==h))return false;
   IntPtr buf=Marshal.AllocHGlobal(64);
   try{
    // Packed layout: three 8-byte POINT/SIZE/POINT blocks, the 4-byte BLENDFUNCTION at 24, and the
    // 16-byte dirty RECT at 40. That is 56 bytes inside the 64 allocated.
    IntPtr pDst=buf,pSize=buf+8,pSrc=buf+16,pBlend=buf+24,pDirty=buf+40;
    Marshal.StructureToPtr(dst,pDst,false);Marshal.StructureToPtr(sz,pSize,false);
    Marshal.StructureToPtr(src,pSrc,false);Marshal.StructureToPtr(blend,pBlend,false);
    RECTI r=new RECTI();r.L=upd.Left;r.T=upd.Top;r.R=upd.Right;r.B=upd.Bottom;
    Marshal.StructureToPtr(r,pDirty,false);
    UPDATELAYEREDWINDOWINFO info=new UPDATELAYEREDWINDOWINFO();info.Size=(uint)Marshal.SizeOf(typeof(UPDATELAYEREDWINDOWINFO));
    info.DstDc=screenDc;info.PDst=pDst;info.PSize=pSize;info.SrcDc=memDc;
    // Flags 2 is ULW_ALPHA, which blends with the DIB's per-pixel alpha.
    info.PSrc=pSrc;info.Key=0;info.PBlend=pBlend;info.Flags=2;info.PDirty=pDirty;
    if(UpdateLayeredWindowIndirect(Handle,ref info))return true;
    // After one failure, partial updates stay off for the life of the form, and the next frame is
    // presented in full.
    ulwIndirectOk=false;
    Log("Partial overlay update not available ("+Marshal.GetLastWin32Error()+"); using full updates");
    forceFull=true;return false;
   }catch(Exception e){ulwIndirectOk=false;forceFull=true;
    Log("Partial overlay update failed: "+e.Message);return false;}
   finally{Marshal.FreeHGlobal(buf);}
 }
 bool HasContent()
 {
   // Anything animated on the overlay counts as content while the
   // overlay isn't paused.
   if(saverActive)return true;
   if(sharpImg!=null&&!Paused&&!fsPaused)return true;
   if(real0Shape()=="gunship"&&!Paused&&!fsPaused)return true;
   if((Settings.HeadCursor||Settings.Trail=="globeorbit")&&!Paused&&!fsPaused)return true;
   if(history.Count>1&&Settings.Trail!="none"&&!IsParticleTrail(Settings.Trail))return true;
   if(particles.Count>0||ripples.Count>0)return true;
   if(tntArms!=null&&Settings.Trail!=null&&Settings.Trail.StartsWith("tent_")&&!Paused&&!fsPaused)return true;
   return BladeOn()&&!Paused&&!fsPaused;
 }
 void Render()
 {
   // CPU-load adaptation: when a frame draws slower than a frame
   // budget, CPU-heavy extras drop out so the cursor keeps up with
   // the mouse. It recovers once a frame draws fast again for a while.
   long t0=Stopwatch.GetTimestamp();
   try{RenderCore();}
   finally{
    double ms=(Stopwatch.GetTimestamp()-t0)*1000.0/Stopwatch.Frequency;
    renderMsEma=renderMsEma*0.9+ms*0.1;
    frameMsEma=frameMsEma*0.95+Math.Max(2,Math.Min(50,dtMs))*0.05;
    // Averages: renderMsEma uses 0.1 and frameMsEma 0.05, with frame time clamped to 2..50ms. At
    // 16ms frames, low detail starts above 9.6ms of render time and ends below 4ms, no sooner than
    // 3s after it started.
    long now=Stopwatch.GetTimestamp();
    // Low detail engages once frames average above 60% of the frame
    // budget.
    if(Light)lowDetail=true;
    else if(!lowDetail&&renderMsEma>frameMsEma*0.6){lowDetail=true;lowSince=now;}
    else if(lowDetail&&renderMsEma<frameMsEma*0.25&&now-lowSince>Stopwatch.Frequency*3)lowDetail=false;
   }
 }
}}
