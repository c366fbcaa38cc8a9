/*
 * Enumerations for diagram parts: connection-port side, outlet number, pipe-control and converter
 * kinds, and node direction.
 */
using System;

namespace WpfDrawing.Companont
{
    /// <summary>
    /// 节点连接口的位置
    /// </summary>
    public enum PostionEnum
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// 管制或转换器的第几个出口
    /// </summary>
    public enum PointTypeEnum
    {
        /// <summary>
        /// Values start at 1, so an outlet's number equals its enum value. A default PointTypeEnum
        /// is 0 and matches no member.
        /// </summary>
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8
    }

    /// <summary>
    /// 管制类型
    /// </summary>
    public enum PipeType
    {
        FourPipe,
        EightPipe
    }

    /// <summary>
    /// 转换器类型
    /// </summary>
    public enum ConverterType
    {
        OneConverter,
        TwoConverter,
        FourConverter,
        EightConverter
    }

    /// <summary>
    /// 节点方向
    /// </summary>
    public enum DirectionEnum
    {
        Up,
        Left
    }
}
