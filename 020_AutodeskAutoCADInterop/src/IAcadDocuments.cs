/*
 * Declares COM interfaces and enums through which managed code drives AutoCAD documents.
 * IAcadDocuments hands out AcadDocument objects through Item, Add or Open, and IAcadDocument
 * exposes a document's model space, tables, active styles and selection sets, along with SaveAs
 * and Close. IAxDbDocument offers Blocks, CopyObjects, Open and SaveAs on its own. Each call is
 * dispatched by its DispId, so every DispId must match the number the COM server publishes.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop.Common;

// 
// This file contains declarations for the second part of COM interfaces
// used by AutoCAD.
// 


#pragma warning disable 1591

namespace Autodesk.AutoCAD.Interop
{
    /// <summary>
    /// TypeIdentifier lets this interface be matched by its GUID with equivalent declarations in
    /// other assemblies, and DefaultMember makes Item the default member for late-bound indexing.
    /// </summary>
    [ComImport(),
    Guid("CCE7195F-7ED2-47F9-AB39-E1198C4075F9")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public interface IAcadDocuments: IEnumerable
    {
        /// <summary>
        /// DispId 0 is the COM value member; Index goes across as a VARIANT, so the server, not
        /// this declaration, decides which index types it accepts.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// DispId -4 is the standard COM new-enum identifier; the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator so foreach works over the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(1610743810)]
        int Count { get; }

        /// <summary>
        /// TemplateName is an optional VARIANT; pass Type.Missing to leave it out.
        /// </summary>
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object TemplateName);

        /// <summary>
        /// Name is marshaled as a BSTR, while ReadOnly and Password are VARIANTs that may be
        /// omitted with Type.Missing.
        /// </summary>
        [DispId(1610743813)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Open([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);

        [DispId(1610743814)]
        void Close();
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// The IAcadDocument interface represents a drawing file as defined by AutoCAD.
    /// </summary>
    [Guid("422850CF-66BE-47E4-9021-94869E3935A2"),
    ComImport(),
    TypeIdentifier]
    public interface IAcadDocument : IAcadDatabase
    {
        /// <summary>
        /// Each interface-returning getter hands back a runtime-callable wrapper over the server's
        /// object.
        /// </summary>
        [DispId(1)]
        AcadModelSpace ModelSpace { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        AcadBlocks Blocks { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        AcadLayers Layers { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8)]
        AcadLineTypes Linetypes { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(12)]
        AcadUCSs UserCoordinateSystems { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Assigning ActiveLayer passes an interface pointer into the server, as do the setters of
        /// the two active styles below.
        /// </summary>
        [DispId(24)]
        AcadLayer ActiveLayer { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface), In] set; }

        [DispId(26)]
        AcadDimStyle ActiveDimStyle { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface), In] set; }

        [DispId(27)]
        AcadTextStyle ActiveTextStyle { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface), In] set; }

        [DispId(32)]
        AcadSelectionSets SelectionSets { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(33)]
        AcadSelectionSet ActiveSelectionSet { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(48)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string FullFileName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveAsType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vSecurityParams);

        /// <summary>
        /// Both arguments are optional, so what happens when SaveChanges is omitted is decided by
        /// the server.
        /// </summary>
        [DispId(58)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileName);
    }
}


namespace Autodesk.AutoCAD.Interop.Common
{
    /// <summary>
    /// Enum values cross the COM boundary as plain integers, so each number must stay equal to the
    /// server's.
    /// </summary>
    [Guid("274499C2-9B74-41FA-8B9F-F6797F5EDD17")]
    public enum AcDimLUnits
    {
        acDimLScientific = 1,
        acDimLDecimal = 2,
        acDimLEngineering = 3,
        acDimLArchitectural = 4,
        acDimLFractional = 5,
        acDimLWindowsDesktop = 6
    }

    [Guid("8E2410B4-33F8-4F80-9CF0-542434B7AC62")]
    public enum AcRowType
    {
        /// <summary>
        /// Row types use 0, 1, 2 and 4 rather than consecutive numbers.
        /// </summary>
        acUnknownRow = 0,
        acDataRow = 1,
        acTitleRow = 2,
        acHeaderRow = 4
    }

    [Guid("1E841973-7BB8-467C-A7D4-09B2EDFA8D6A")]
    public enum AcTableDirection
    {
        /// <summary>
        /// Without explicit values these are 0 and 1 by declaration order, so reordering them would
        /// change what the server receives.
        /// </summary>
        acTableTopToBottom,
        acTableBottomToTop
    }

    /// <summary>
    /// Unlike the interfaces above, this one has ComImport but no TypeIdentifier.
    /// </summary>
    [Guid("13D9FE78-5155-483F-9283-C941034E8106")]
    [ComImport]
    public interface IAxDbDocument : IAcadDatabase
    {
        [DispId(3)]
        AcadBlocks Blocks { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// IdPairs is passed by reference in both directions, so the server can write a value back
        /// into the caller's variable.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CopyObjects([In, MarshalAs(UnmanagedType.Struct)]
            object Objects, 
            [Optional, In, MarshalAs(UnmanagedType.Struct)] 
            object Owner, 
            [Optional, In, Out, MarshalAs(UnmanagedType.Struct)]
            ref object IdPairs);
        
        /// <summary>
        /// FileName is a BSTR and Password an optional VARIANT; nothing is returned.
        /// </summary>
        [DispId(257)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] 
            string FileName, 
            [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);

        [DispId(259)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] 
            string FileName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vSecurityParams);
    }
}
