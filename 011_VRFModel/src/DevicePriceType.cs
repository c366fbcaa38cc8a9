/*
 * Enum of device and material categories for pricing, valued 0 to 18 with no gaps. Each member's
 * Description attribute holds DevicePriceType_ followed by the member's own name, so the text is
 * derived from the name the same way for every member.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
using System.ComponentModel;
namespace VRFModel .Enum
{

    public enum DevicePriceType
    {
        [Description("DevicePriceType_ODU" )]
        ODU=0,
        [Description("DevicePriceType_IDU" )]
        IDU=1,
        [Description("DevicePriceType_MEU" )]
        MEU=2,
        [Description("DevicePriceType_HBG" )]
        HBG=3,
        [Description("DevicePriceType_HBWT" )]
        HBWT =4,
        [Description("DevicePriceType_HBST" )]
        HBST=5,
        [Description("DevicePriceType_HBWP" )]
        HBWP =6,
        /// <summary>
        /// Controller and CentralController are separate categories, 7 and 8, each with its own
        /// Description key.
        /// </summary>
        [Description("DevicePriceType_Controller")]
        Controller=7,
        [Description("DevicePriceType_CentralController" )]
        CentralController=8,
        [Description("DevicePriceType_Branch" )]
        Branch=9,
        [Description("DevicePriceType_REPipe" )]
        REPipe=10,
        [Description("DevicePriceType_Pipe" )]
        Pipe=11,
        [Description("DevicePriceType_PowerCord" )]
        PowerCord=12,
        [Description("DevicePriceType_CommunicationWire" )]
        CommunicationWire=13,
        [Description("DevicePriceType_Refrigerant" )]
        Refrigerant=14,
        /// <summary>
        /// EXV, SSV and SA keep the sequence going with explicit values 15 to 17.
        /// </summary>
        [Description("DevicePriceType_EXV" )]
        EXV = 15,
        [Description("DevicePriceType_SSV")]
        SSV = 16,
        [Description("DevicePriceType_SA")]
        SA = 17,
        /// <summary>
        /// Accessories at 18 is the highest value; a new member added after it without a value
        /// would take 19.
        /// </summary>
        [Description("DevicePriceType_Accessories")]
        Accessories = 18

    }
}
