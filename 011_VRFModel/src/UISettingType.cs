/*
 * Enum of color settings for a drawing surface, valued 0 to 21. Each point state has start, mid
 * and end members. Only the start member of each group carries a Description, which names the
 * whole group.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
using System.ComponentModel;

namespace VRFModel .Enum
{
   public enum UISettingType
    {
       [Description("Pipe Color")]
      pipeColor=0,
       [Description("Device Color")]
      deviceColor=1,
       [Description("Point Free Color")]
      pointFreeStartColor=2,
      /// <summary>
      /// The mid and end members carry no Description attribute, so a Description lookup finds text
      /// only on the group's start member.
      /// </summary>
      pointFreeMidColor=3,
      pointFreeEndColor=4,
       [Description("Point Lock Color")]
      pointLockStartColor=5,
      pointLockMidColor=6,
      pointLockEndColor=7,
       [Description("Point Over Color")]
      pointOverStartColor=8,
      pointOverMidColor=9,
      pointOverEndColor=10,
       [Description("Point Drag Color")]
      pointDragStartColor=11,
      pointDragMidColor=12,
      pointDragEndColor=13,
       [Description("Point Drawing Color")]
      pointDrawingStartColor=14,
      pointDrawingMidColor=15,
      pointDrawingEndColor=16,
       [Description("Canvas Fill Color")]
      canvasFillColor=17,
       [Description("Backgroud Color")]
      backgroudColor=18,
       [Description("AreaRuler Color")]
      areaRulerColor=19,
       [Description("Device Info Color")]
      DeviceInfoColor=20,
      /// <summary>
      /// DeviceWindColor at 21 is the highest value in the sequence.
      /// </summary>
      [Description("Device Wind Color")]
      DeviceWindColor=21
    }
}
