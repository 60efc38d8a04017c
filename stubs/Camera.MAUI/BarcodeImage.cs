// Stand-in for Camera.MAUI's BarcodeImage (not served by NuGet here): it encodes Barcode in
// BarcodeFormat with ZXing.Net and draws the dark modules on a GraphicsView.
using ZXing;
using ZXing.Common;

namespace Camera.MAUI;

public class BarcodeImage : GraphicsView, IDrawable
{
    public static readonly BindableProperty BarcodeProperty = BindableProperty.Create(nameof(Barcode), typeof(string), typeof(BarcodeImage), propertyChanged: Encode);
    public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(BarcodeImage), BarcodeFormat.QR_CODE, propertyChanged: Encode);
    public static readonly BindableProperty BarcodeForegroundProperty = BindableProperty.Create(nameof(BarcodeForeground), typeof(Color), typeof(BarcodeImage), Colors.Black, propertyChanged: Redraw);
    public static readonly BindableProperty BarcodeMarginProperty = BindableProperty.Create(nameof(BarcodeMargin), typeof(int), typeof(BarcodeImage), 0, propertyChanged: Encode);
    public static readonly BindableProperty BarcodeWidthProperty = BindableProperty.Create(nameof(BarcodeWidth), typeof(int), typeof(BarcodeImage), 200, propertyChanged: Encode);
    public static readonly BindableProperty BarcodeHeightProperty = BindableProperty.Create(nameof(BarcodeHeight), typeof(int), typeof(BarcodeImage), 200, propertyChanged: Encode);

    public BarcodeImage()
    {
        Drawable = this;
    }

    public string Barcode
    {
        get => (string)GetValue(BarcodeProperty);
        set => SetValue(BarcodeProperty, value);
    }

    public BarcodeFormat BarcodeFormat
    {
        get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
        set => SetValue(BarcodeFormatProperty, value);
    }

    public Color BarcodeForeground
    {
        get => (Color)GetValue(BarcodeForegroundProperty);
        set => SetValue(BarcodeForegroundProperty, value);
    }

    public int BarcodeMargin
    {
        get => (int)GetValue(BarcodeMarginProperty);
        set => SetValue(BarcodeMarginProperty, value);
    }

    public int BarcodeWidth
    {
        get => (int)GetValue(BarcodeWidthProperty);
        set => SetValue(BarcodeWidthProperty, value);
    }

    public int BarcodeHeight
    {
        get => (int)GetValue(BarcodeHeightProperty);
        set => SetValue(BarcodeHeightProperty, value);
    }

    /// <summary>The encoded modules, null while there is nothing to encode.</summary>
    public BitMatrix Modules { get; private set; }

    static void Encode(BindableObject bindable, object oldValue, object newValue)
    {
        var image = (BarcodeImage)bindable;
        image.Modules = string.IsNullOrEmpty(image.Barcode) ? null : new MultiFormatWriter().encode(image.Barcode, image.BarcodeFormat,
            image.BarcodeWidth, image.BarcodeHeight, new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = image.BarcodeMargin });
        image.Invalidate();
    }

    static void Redraw(BindableObject bindable, object oldValue, object newValue) => ((BarcodeImage)bindable).Invalidate();

    void IDrawable.Draw(ICanvas canvas, RectF dirtyRect)
    {
        if (Modules == null)
            return;
        float moduleWidth = dirtyRect.Width / Modules.Width, moduleHeight = dirtyRect.Height / Modules.Height;
        canvas.FillColor = BarcodeForeground;
        for (int y = 0; y < Modules.Height; y++)
            for (int x = 0; x < Modules.Width; x++)
                if (Modules[x, y])
                    canvas.FillRectangle(dirtyRect.X + x * moduleWidth, dirtyRect.Y + y * moduleHeight, moduleWidth, moduleHeight);
    }
}
