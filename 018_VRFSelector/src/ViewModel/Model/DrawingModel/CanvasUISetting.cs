/*
 * Holds the canvas colour settings and converts them between the stored model form, an editable
 * form and WPF brushes. Init turns each ColorMannagementModel of a CanvasUISettingModel into a
 * ColorMannagement. InitUI then builds radial brushes for the point states and solid brushes for
 * pipes, devices, rulers and labels from those values, so Init must run first. A colour editor
 * reads one entry with ColorCustomerToColor and writes it back with SaveColor, both keyed by
 * UISettingType. CreateColorCustomer turns an edited ColorMannagement back into a model. Brushes
 * are made when InitUI runs and keep their values until it runs again.
 */
namespace VRFSelector.ViewModel.Model.DrawingModel
{
    using VRFCommon.Enum;
    using VRFModel.Enum;
    using VRFProject.Canvas;
    using VRFSelectionCanvas.Model;
    using System;
    using System.Windows.Media;
    [Serializable]
    public class CanvasUISetting : BaseViewModel
    {
        #region Property

        private int[] customColors;
        public int[] CustomColors
        {
            get { return this.customColors; }
            set { this.UpdateProperty(ref customColors, value); }
        }

        /// <summary>
        /// The editable colour settings start here. Init sets each ColorMannagement, SaveColor
        /// changes one colour slot inside it, and InitUI and ColorCustomerToColor read it.
        /// SaveColor assigns to the inner DefaultColor, Color1 or Color2, so these property setters
        /// and their UpdateProperty call do not run for those edits.
        /// </summary>
        private ColorMannagement pipeColor;
        public ColorMannagement PipeColor
        {
            get { return this.pipeColor; }
            set { this.UpdateProperty(ref pipeColor, value); }
        }

        private ColorMannagement deviceColor;
        public ColorMannagement DeviceColor
        {
            get { return this.deviceColor; }
            set { this.UpdateProperty(ref deviceColor, value); }
        }

        private ColorMannagement deviceInfoColor;
        public ColorMannagement DeviceInfoColor
        {
            get { return this.deviceInfoColor; }
            set { this.UpdateProperty(ref deviceInfoColor, value); }
        }

        private ColorMannagement deviceWindColor;
        public ColorMannagement DeviceWindColor
        {
            get { return this.deviceWindColor; }
            set { this.UpdateProperty(ref deviceWindColor, value); }
        }


        /// <summary>
        /// InitGradientStopCollection reads every point-state colour as three stops, so it needs
        /// DefaultColor, Color1 and Color2. SaveColor reaches those slots through the Start, Mid
        /// and End keys.
        /// </summary>
        private ColorMannagement pointFreeColor;
        public ColorMannagement PointFreeColor
        {
            get { return this.pointFreeColor; }
            set { this.UpdateProperty(ref pointFreeColor, value); }
        }

        private ColorMannagement pointLockColor;
        public ColorMannagement PointLockColor
        {
            get { return this.pointLockColor; }
            set { this.UpdateProperty(ref pointLockColor, value); }
        }

        private ColorMannagement pointOverColor;
        public ColorMannagement PointOverColor
        {
            get { return this.pointOverColor; }
            set { this.UpdateProperty(ref pointOverColor, value); }
        }

        private ColorMannagement pointDragColor;
        public ColorMannagement PointDragColor
        {
            get { return this.pointDragColor; }
            set { this.UpdateProperty(ref pointDragColor, value); }
        }

        private ColorMannagement pointDrawingColor;
        public ColorMannagement PointDrawingColor
        {
            get { return this.pointDrawingColor; }
            set { this.UpdateProperty(ref pointDrawingColor, value); }
        }

        private ColorMannagement canvasFillColor;
        public ColorMannagement CanvasFillColor
        {
            get { return this.canvasFillColor; }
            set { this.UpdateProperty(ref canvasFillColor, value); }
        }

        private ColorMannagement backgroudColor;
        public ColorMannagement BackgroudColor
        {
            get { return this.backgroudColor; }
            set { this.UpdateProperty(ref backgroudColor, value); }
        }

        private ColorMannagement areaRulerColor;
        public ColorMannagement AreaRulerColor
        {
            get { return this.areaRulerColor; }
            set { this.UpdateProperty(ref areaRulerColor, value); }
        }

        /// <summary>
        /// Init sets this to ColorType.Single with ColorCustomer(0, 255, 255, 255). In the A, R, G,
        /// B argument order that InitColorMannagement uses, that is white with zero alpha. Its
        /// thickness, size and opacity are all 0.
        /// </summary>
        private ColorMannagement transparentColor;
        public ColorMannagement TransparentColor
        {
            get { return this.transparentColor; }
            set { this.UpdateProperty(ref transparentColor, value); }
        }


        /// <summary>
        /// InitUI rebuilds these radial brushes for the point states from PointOverColor,
        /// PointDragColor, PointLockColor, PointDrawingColor and PointFreeColor.
        /// </summary>
        private RadialGradientBrush isOver;
        public RadialGradientBrush IsOver
        {
            get { return this.isOver; }
            set { this.UpdateProperty(ref isOver, value); }
        }
        private RadialGradientBrush isDrag;
        public RadialGradientBrush IsDrag
        {
            get { return this.isDrag; }
            set { this.UpdateProperty(ref isDrag, value); }
        }
        private RadialGradientBrush isLock;
        public RadialGradientBrush IsLock
        {
            get { return this.isLock; }
            set { this.UpdateProperty(ref isLock, value); }
        }
        private RadialGradientBrush isDrawing;
        public RadialGradientBrush IsDrawing
        {
            get { return this.isDrawing; }
            set { this.UpdateProperty(ref isDrawing, value); }
        }
        private RadialGradientBrush isFree;
        public RadialGradientBrush IsFree
        {
            get { return this.isFree; }
            set { this.UpdateProperty(ref isFree, value); }
        }


        /// <summary>
        /// InitUI builds these solid brushes. Each takes only the DefaultColor of its source
        /// setting, except the Selected brushes that are built from Color1.
        /// </summary>
        private SolidColorBrush areaRuler;
        public SolidColorBrush AreaRuler
        {
            get { return this.areaRuler; }
            set { this.UpdateProperty(ref areaRuler, value); }
        }

        private SolidColorBrush deviceInfo;
        public SolidColorBrush DeviceInfo
        {
            get { return this.deviceInfo; }
            set { this.UpdateProperty(ref deviceInfo, value); }
        }

        private SolidColorBrush pipe;
        public SolidColorBrush Pipe
        {
            get { return this.pipe; }
            set { this.UpdateProperty(ref pipe, value); }
        }

        private SolidColorBrush transparent;
        public SolidColorBrush Transparent
        {
            get { return this.transparent; }
            set { this.UpdateProperty(ref transparent, value); }
        }

        /// <summary>
        /// These are Selected and UnSelected brush pairs. PipeSelected and DeviceSelected come from
        /// Color1 of their settings. Both brushes of the device info pair and of the device wind
        /// pair come from DefaultColor.
        /// </summary>
        private SolidColorBrush pipeUnSelected;
        public SolidColorBrush PipeUnSelected
        {
            get { return this.pipeUnSelected; }
            set { this.UpdateProperty(ref pipeUnSelected, value); }
        }

        private SolidColorBrush pipeSelected;
        public SolidColorBrush PipeSelected
        {
            get { return this.pipeSelected; }
            set { this.UpdateProperty(ref pipeSelected, value); }
        }

        private SolidColorBrush deviceInfoUnSelected;
        public SolidColorBrush DeviceInfoUnSelected
        {
            get { return this.deviceInfoUnSelected; }
            set { this.UpdateProperty(ref deviceInfoUnSelected, value); }
        }

        private SolidColorBrush deviceInfoSelected;
        public SolidColorBrush DeviceInfoSelected
        {
            get { return this.deviceInfoSelected; }
            set { this.UpdateProperty(ref deviceInfoSelected, value); }
        }

        private SolidColorBrush deviceWindeUnSelected;
        public SolidColorBrush DeviceWindeUnSelected
        {
            get { return this.deviceWindeUnSelected; }
            set { this.UpdateProperty(ref deviceWindeUnSelected, value); }
        }

        private SolidColorBrush deviceWindSelected;
        public SolidColorBrush DeviceWindSelected
        {
            get { return this.deviceWindSelected; }
            set { this.UpdateProperty(ref deviceWindSelected, value); }
        }

        private SolidColorBrush deviceUnSelected;
        public SolidColorBrush DeviceUnSelected
        {
            get { return this.deviceUnSelected; }
            set { this.UpdateProperty(ref deviceUnSelected, value); }
        }


        private SolidColorBrush deviceSelected;
        public SolidColorBrush DeviceSelected
        {
            get { return this.deviceSelected; }
            set { this.UpdateProperty(ref deviceSelected, value); }
        }

        #endregion

        #region Func

        /// <summary>
        /// Builds a ColorCustomer from the R, G and B channels of a picked WPF colour, widened from
        /// byte to int. The colour being replaced goes in as the last argument. The picked colour's
        /// alpha is not passed.
        /// </summary>
        private ColorCustomer CreatColorCustomerModel(System.Windows.Media.Color color, ColorCustomer colorCus)
        {
            return new ColorCustomer((int)color.R, (int)color.G, (int)color.B, colorCus);
        }

        /// <summary>
        /// Every ColorMannagementModel on uiSettingModel must be non-null, because
        /// InitColorMannagement reads its ColorType and DefaultColor at once. TransparentColor does
        /// not come from the model; it is built anew on each call.
        /// </summary>
        public void Init(CanvasUISettingModel uiSettingModel)
        {
            // Each assignment reads only its own model entry, so the order of these lines does not
            // matter.
            PipeColor = InitColorMannagement(uiSettingModel.PipeColor);
            DeviceColor = InitColorMannagement(uiSettingModel.DeviceColor);

            PointFreeColor = InitColorMannagement(uiSettingModel.PointFreeColor);
            PointLockColor = InitColorMannagement(uiSettingModel.PointLockColor);
            PointOverColor = InitColorMannagement(uiSettingModel.PointOverColor);
            PointDragColor = InitColorMannagement(uiSettingModel.PointDragColor);
            PointDrawingColor = InitColorMannagement(uiSettingModel.PointDrawingColor);
            CanvasFillColor = InitColorMannagement(uiSettingModel.CanvasFillColor);
            BackgroudColor = InitColorMannagement(uiSettingModel.BackgroudColor);

            AreaRulerColor = InitColorMannagement(uiSettingModel.AreaRulerColor);
            DeviceInfoColor = InitColorMannagement(uiSettingModel.DeviceInfoColor);
            DeviceWindColor = InitColorMannagement(uiSettingModel.DeviceWindColor);

            TransparentColor = new ColorMannagement(ColorType.Single, new ColorCustomer(0, 255, 255, 255), 0, 0, 0);
        }

        /// <summary>
        /// Must be called after Init. Every line reads a ColorMannagement that Init sets, and a
        /// null one throws NullReferenceException. Calling it again replaces every brush property
        /// with a new instance. Within this class, that is the only way edits made through
        /// SaveColor reach the brushes.
        /// </summary>
        public void InitUI()
        {
            IsOver = InitGradientStopCollection(PointOverColor);
            IsDrag = InitGradientStopCollection(PointDragColor);
            IsLock = InitGradientStopCollection(PointLockColor);
            IsDrawing = InitGradientStopCollection(PointDrawingColor);

            IsFree = InitGradientStopCollection(PointFreeColor);

            AreaRuler = InitSolidColorBrush(AreaRulerColor);
            DeviceInfo = InitSolidColorBrush(DeviceInfoColor);
            Pipe = InitSolidColorBrush(PipeColor);
            // The transparent brush is built from a new ColorMannagement with the same values as
            // TransparentColor, not from that property.
            Transparent = InitSolidColorBrush(new ColorMannagement(ColorType.Single, new ColorCustomer(0, 255, 255, 255), 0, 0, 0));

            // PipeSelected and DeviceSelected read Color1, so the pipe and device settings must
            // hold a Color1 even when they were loaded as Single.
            PipeUnSelected = InitSolidColorBrush(PipeColor.DefaultColor);
            PipeSelected = InitSolidColorBrush(PipeColor.Color1);
            DeviceInfoUnSelected = InitSolidColorBrush(DeviceInfoColor.DefaultColor);
            DeviceInfoSelected = InitSolidColorBrush(DeviceInfoColor.DefaultColor);
            DeviceWindeUnSelected = InitSolidColorBrush(DeviceWindColor.DefaultColor);
            DeviceWindSelected = InitSolidColorBrush(DeviceWindColor.DefaultColor);
            DeviceUnSelected = InitSolidColorBrush(DeviceColor.DefaultColor);
            DeviceSelected = InitSolidColorBrush(DeviceColor.Color1);
        }

        /// <summary>
        /// The stops sit at offsets 0, 0.5 and 1. With the brush's default centre and origin,
        /// DefaultColor shows at the centre, Color1 halfway out and Color2 at the rim. Color1 and
        /// Color2 are read here as well as DefaultColor, so the source setting must hold all three.
        /// </summary>
        private RadialGradientBrush InitGradientStopCollection(ColorMannagement color)
        {
            return new RadialGradientBrush()
            {
                GradientStops = new GradientStopCollection()
                {
                    new GradientStop(color.DefaultColor.ToColor(),0),
                    new GradientStop(color.Color1.ToColor(),0.5),
                    new GradientStop(color.Color2.ToColor(),1)
                }
            };
        }

        /// <summary>
        /// Uses only DefaultColor and copies A, R, G and B into a WPF Color. In the default
        /// unchecked context, the int-to-byte casts keep the low 8 bits, so a channel of 256
        /// becomes 0 and 300 becomes 44.
        /// </summary>
        private SolidColorBrush InitSolidColorBrush(ColorMannagement color)
        {
            var colorPoint = new System.Windows.Media.Color() { A = (byte)color.DefaultColor.A, R = (byte)color.DefaultColor.R, G = (byte)color.DefaultColor.G, B = (byte)color.DefaultColor.B };
            return new SolidColorBrush(colorPoint);
        }

        /// <summary>
        /// Does the same conversion for a single ColorCustomer. InitUI uses it for the Selected and
        /// UnSelected brushes, which pick DefaultColor or Color1 directly.
        /// </summary>
        private SolidColorBrush InitSolidColorBrush(ColorCustomer color)
        {
            var colorPoint = new System.Windows.Media.Color() { A = (byte)color.A, R = (byte)color.R, G = (byte)color.G, B = (byte)color.B };
            return new SolidColorBrush(colorPoint);
        }

        /// <summary>
        /// ColorType decides how many colours are copied. Single copies DefaultColor only, MixColor
        /// copies DefaultColor and Color1, and any other value copies DefaultColor, Color1 and
        /// Color2. Each colour is rebuilt channel by channel as a new ColorCustomer, so the result
        /// holds none of the model's colour objects. Thickness, Size and Opcity pass through
        /// unchanged.
        /// </summary>
        public ColorMannagement InitColorMannagement(ColorMannagementModel colorMannagement)
        {
            if (colorMannagement.ColorType == ColorType.Single)
            {
                var default_ = new ColorCustomer(colorMannagement.DefaultColor.A, colorMannagement.DefaultColor.R, colorMannagement.DefaultColor.G, colorMannagement.DefaultColor.B);

                return new ColorMannagement(colorMannagement.ColorType, default_, colorMannagement.Thickness, colorMannagement.Size, colorMannagement.Opcity);
            }
            else if (colorMannagement.ColorType == ColorType.MixColor)
            {
                var default_ = new ColorCustomer(colorMannagement.DefaultColor.A, colorMannagement.DefaultColor.R, colorMannagement.DefaultColor.G, colorMannagement.DefaultColor.B);
                var color1 = new ColorCustomer(colorMannagement.Color1.A, colorMannagement.Color1.R, colorMannagement.Color1.G, colorMannagement.Color1.B);

                return new ColorMannagement(colorMannagement.ColorType, default_, colorMannagement.Thickness, colorMannagement.Size, colorMannagement.Opcity, color1);
            }
            else
            {
                // Runs for any type other than Single and MixColor, for example MixColor_2. It
                // reads the model's Color1 and Color2, so both must be set there.
                var default_ = new ColorCustomer(colorMannagement.DefaultColor.A, colorMannagement.DefaultColor.R, colorMannagement.DefaultColor.G, colorMannagement.DefaultColor.B);
                var color1 = new ColorCustomer(colorMannagement.Color1.A, colorMannagement.Color1.R, colorMannagement.Color1.G, colorMannagement.Color1.B);
                var color2 = new ColorCustomer(colorMannagement.Color2.A, colorMannagement.Color2.R, colorMannagement.Color2.G, colorMannagement.Color2.B);

                return new ColorMannagement(colorMannagement.ColorType, default_, colorMannagement.Thickness, colorMannagement.Size, colorMannagement.Opcity, color1, color2);
            }
        }

        /// <summary>
        /// The reverse of InitColorMannagement: turns the editable form back into a model. The
        /// colorType argument picks the branch, not the ColorMannagement's own type. MixColor_2
        /// copies three colours, MixColor copies two, and any other value, Single included, copies
        /// only DefaultColor. For example, colorType MixColor with a three-colour setting leaves
        /// Color2 out of the result.
        /// </summary>
        public ColorMannagementModel CreateColorCustomer(ColorType colorType, ColorMannagement colorCustomer)
        {
            switch (colorType)
            {
                // Though listed first, this branch runs only when no other case label matches.
                default:
                    {
                        var default_ = new ColorCustomerModel(colorCustomer.DefaultColor.A,
                                                              colorCustomer.DefaultColor.R,
                                                              colorCustomer.DefaultColor.G,
                                                              colorCustomer.DefaultColor.B);
                        // Every branch copies Thickness, Size and Opcity from the
                        // ColorMannagement.
                        return new ColorMannagementModel(colorType, default_, colorCustomer.Thickness, colorCustomer.Size, colorCustomer.Opcity);
                    }
                case ColorType.MixColor_2:
                    {
                        var default_ = new ColorCustomerModel(colorCustomer.DefaultColor.A,
                                                              colorCustomer.DefaultColor.R,
                                                              colorCustomer.DefaultColor.G,
                                                              colorCustomer.DefaultColor.B);

                        var color1 = new ColorCustomerModel(colorCustomer.Color1.A,
                                                            colorCustomer.Color1.R,
                                                            colorCustomer.Color1.G,
                                                            colorCustomer.Color1.B);

                        var color2 = new ColorCustomerModel(colorCustomer.Color2.A,
                                                            colorCustomer.Color2.R,
                                                            colorCustomer.Color2.G,
                                                            colorCustomer.Color2.B);
                        return new ColorMannagementModel(colorType, default_, colorCustomer.Thickness, colorCustomer.Size, colorCustomer.Opcity, color1, color2);
                    }
                case ColorType.MixColor:
                    {
                        var default_ = new ColorCustomerModel(colorCustomer.DefaultColor.A,
                                                              colorCustomer.DefaultColor.R,
                                                              colorCustomer.DefaultColor.G,
                                                              colorCustomer.DefaultColor.B);

                        var color1 = new ColorCustomerModel(colorCustomer.Color1.A,
                                                            colorCustomer.Color1.R,
                                                            colorCustomer.Color1.G,
                                                            colorCustomer.Color1.B);

                        // Like the other branches, this branch stores the colorType argument.
                        return new ColorMannagementModel(colorType, default_, colorCustomer.Thickness, colorCustomer.Size, colorCustomer.Opcity, color1);
                    }
            }
        }

        /// <summary>
        /// Maps a setting key to the WPF colour a picker should start from. Start keys read
        /// DefaultColor, Mid keys read Color1 and End keys read Color2. Pipe, device, canvas fill
        /// and background read DefaultColor. Any key without its own case, such as areaRulerColor,
        /// DeviceInfoColor or DeviceWindColor, returns the background colour.
        /// </summary>
        public System.Windows.Media.Color ColorCustomerToColor(UISettingType uISettingType)
        {
            switch (uISettingType)
            {
                // System.Windows.Media.Color is a struct, so the caller gets its own value, and
                // changing it leaves the setting as it was.
                case UISettingType.pipeColor:
                    return PipeColor.DefaultColor.ToColor();
                case UISettingType.deviceColor:
                    return DeviceColor.DefaultColor.ToColor();
                case UISettingType.pointFreeStartColor:
                    return PointFreeColor.DefaultColor.ToColor();
                case UISettingType.pointFreeMidColor:
                    return PointFreeColor.Color1.ToColor();
                case UISettingType.pointFreeEndColor:
                    return PointFreeColor.Color2.ToColor();
                case UISettingType.pointLockStartColor:
                    return PointLockColor.DefaultColor.ToColor();
                case UISettingType.pointLockMidColor:
                    return PointLockColor.Color1.ToColor();
                case UISettingType.pointLockEndColor:
                    return PointLockColor.Color2.ToColor();
                case UISettingType.pointOverStartColor:
                    return PointOverColor.DefaultColor.ToColor();
                case UISettingType.pointOverMidColor:
                    return PointOverColor.Color1.ToColor();
                case UISettingType.pointOverEndColor:
                    return PointOverColor.Color2.ToColor();
                case UISettingType.pointDragStartColor:
                    return PointDragColor.DefaultColor.ToColor();
                case UISettingType.pointDragMidColor:
                    return PointDragColor.Color1.ToColor();
                case UISettingType.pointDragEndColor:
                    return PointDragColor.Color2.ToColor();
                case UISettingType.pointDrawingStartColor:
                    return PointDrawingColor.DefaultColor.ToColor();
                case UISettingType.pointDrawingMidColor:
                    return PointDrawingColor.Color1.ToColor();
                case UISettingType.pointDrawingEndColor:
                    return PointDrawingColor.Color2.ToColor();
                case UISettingType.canvasFillColor:
                    return CanvasFillColor.DefaultColor.ToColor();
                case UISettingType.backgroudColor:
                    return BackgroudColor.DefaultColor.ToColor();
                default:
                    return BackgroudColor.DefaultColor.ToColor();
            }
        }

        /// <summary>
        /// Writes a picked colour into the setting that uISettingType names. colorIndex matters
        /// only for pipe and device: 0 replaces DefaultColor, 1 replaces Color1, and any other
        /// index changes nothing. Point settings choose their slot through the Start, Mid or End
        /// key instead. Any key without its own case writes the background's DefaultColor. No brush
        /// is rebuilt here.
        /// </summary>
        public void SaveColor(System.Windows.Media.Color color, UISettingType uISettingType, int colorIndex)
        {
            switch (uISettingType)
            {
                case UISettingType.pipeColor:
                    {
                        if (colorIndex == 0)
                        {
                            this.PipeColor.DefaultColor = CreatColorCustomerModel(color, pipeColor.DefaultColor);
                        }
                        if (colorIndex == 1)
                        {
                            this.PipeColor.Color1 = CreatColorCustomerModel(color, PipeColor.Color1);
                        }
                    }
                    break;
                case UISettingType.deviceColor:
                    {
                        if (colorIndex == 0)
                        {
                            this.DeviceColor.DefaultColor = CreatColorCustomerModel(color, DeviceColor.DefaultColor);
                        }
                        if (colorIndex == 1)
                        {
                            this.DeviceColor.Color1 = CreatColorCustomerModel(color, DeviceColor.Color1);
                        }
                    }

                    break;
                // Each point-state key addresses a single slot, so colorIndex is not checked in
                // these cases.
                case UISettingType.pointFreeStartColor:
                    this.PointFreeColor.DefaultColor = CreatColorCustomerModel(color, PointFreeColor.DefaultColor);

                    break;
                case UISettingType.pointFreeMidColor:
                    this.PointFreeColor.Color1 = CreatColorCustomerModel(color, PointFreeColor.Color1);

                    break;
                case UISettingType.pointFreeEndColor:
                    this.PointFreeColor.Color2 = CreatColorCustomerModel(color, PointFreeColor.Color2);

                    break;
                case UISettingType.pointLockStartColor:
                    this.PointLockColor.DefaultColor = CreatColorCustomerModel(color, PointLockColor.DefaultColor);

                    break;
                case UISettingType.pointLockMidColor:
                    this.PointLockColor.Color1 = CreatColorCustomerModel(color, PointLockColor.Color1);

                    break;
                case UISettingType.pointLockEndColor:
                    this.PointLockColor.Color2 = CreatColorCustomerModel(color, PointLockColor.Color2);

                    break;
                case UISettingType.pointOverStartColor:
                    this.PointOverColor.DefaultColor = CreatColorCustomerModel(color, PointOverColor.DefaultColor);

                    break;
                case UISettingType.pointOverMidColor:
                    this.PointOverColor.Color1 = CreatColorCustomerModel(color, PointOverColor.Color1);

                    break;
                case UISettingType.pointOverEndColor:
                    this.PointOverColor.Color2 = CreatColorCustomerModel(color, PointOverColor.Color2);

                    break;
                case UISettingType.pointDragStartColor:
                    this.PointDragColor.DefaultColor = CreatColorCustomerModel(color, PointDragColor.DefaultColor);

                    break;
                case UISettingType.pointDragMidColor:
                    this.PointDragColor.Color1 = CreatColorCustomerModel(color, PointDragColor.Color1);

                    break;
                case UISettingType.pointDragEndColor:
                    this.PointDragColor.Color2 = CreatColorCustomerModel(color, PointDragColor.Color2);

                    break;
                case UISettingType.pointDrawingStartColor:
                    this.PointDrawingColor.DefaultColor = CreatColorCustomerModel(color, PointDrawingColor.DefaultColor);

                    break;
                case UISettingType.pointDrawingMidColor:
                    this.PointDrawingColor.Color1 = CreatColorCustomerModel(color, PointDrawingColor.Color1);

                    break;
                case UISettingType.pointDrawingEndColor:
                    this.PointDrawingColor.Color2 = CreatColorCustomerModel(color, PointDrawingColor.Color2);

                    break;
                case UISettingType.canvasFillColor:
                    this.CanvasFillColor.DefaultColor = CreatColorCustomerModel(color, CanvasFillColor.DefaultColor);

                    break;
                case UISettingType.areaRulerColor:
                    this.AreaRulerColor.DefaultColor = CreatColorCustomerModel(color, areaRulerColor.DefaultColor);

                    break;
                case UISettingType.DeviceInfoColor:
                    this.DeviceInfoColor.DefaultColor = CreatColorCustomerModel(color, DeviceInfoColor.DefaultColor);

                    break;
                case UISettingType.DeviceWindColor:
                    this.DeviceWindColor.DefaultColor = CreatColorCustomerModel(color, DeviceInfoColor.DefaultColor);

                    break;
                // Any key not listed above ends here, backgroudColor among them.
                default:
                    this.BackgroudColor.DefaultColor = CreatColorCustomerModel(color, BackgroudColor.DefaultColor);

                    break;
            }
        }

        #endregion
    }
}
