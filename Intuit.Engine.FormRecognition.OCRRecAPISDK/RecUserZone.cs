/*
 * Exposes a single recognition zone through the user-zone interface, reading every position and
 * size from the wrapped zone's bounding box and the flow flag from its zone type. All values are
 * computed on each call from the stored zone.
 */
using System;using System.Text;using System.Runtime.InteropServices;using ScanSoft.OmniPage.CSDK;using Intuit.Engine.FormRecognition.OCRSDKAccess;
namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{ public class RecUserZone : Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRUserZone
 { private ScanSoft.OmniPage.CSDK.ZONE mZone;
 public RecUserZone(ScanSoft.OmniPage.CSDK.ZONE zone) {mZone =zone;}/*c'tor*/
 public int Top { get {return mZone.rectBBox.top;} }
 public int Bottom { get {return mZone.rectBBox.bottom;} }
 /// <summary>
 /// Width and Height are the raw coordinate differences, so left 10 and right 50 gives 40.
 /// </summary>
 public int Width { get { return mZone.rectBBox.right - mZone.rectBBox.left;} }
 /// <summary>
 /// Fixed at one because the zone is described by a single bounding box.
 /// </summary>
 public int AreaCount { get {return 1;} }
 public int Right { get {return mZone.rectBBox.right;} }
 /// <summary>
 /// For example, top 20 and bottom 70 give 50.
 /// </summary>
 public int Height { get {return mZone.rectBBox.bottom - mZone.rectBBox.top;} }
 public int Left {get {return mZone.rectBBox.left;} }
 public Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRCharacters Characters { get {throw new System.InvalidOperationException("Not implemented." );} }
 /// <summary>
 /// Any zone type other than flowing text yields false.
 /// </summary>
 public bool IsFlowType {get {return mZone.type == ZONETYPE.ZT_FLOWTEXT;} }
}/*RecUserZone*/}/*Intuit.Engine.FormRecognition.OCRRecAPISDK*/
