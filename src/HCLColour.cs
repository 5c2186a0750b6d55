using UnityEngine;

/// <summary>
/// A colour as hue, chroma and luminance (CIE LCh, D65 white). Blending here keeps the
/// perceived brightness even and turns the hue the short way round, where an RGB blend would pass
/// through greys.
/// </summary>
public struct HCLColour
{
    // D65 reference white in XYZ.
    private const float WhiteX = 0.95047f;
    private const float WhiteY = 1f;
    private const float WhiteZ = 1.08883f;

    // The CIE Lab break point, 6/29.
    private const float Delta = 6f / 29f;

    private readonly float _hue;
    private readonly float _chroma;
    private readonly float _luminance;
    private readonly float _alpha;

    private HCLColour(float hue, float chroma, float luminance, float alpha)
    {
        _hue = hue;
        _chroma = chroma;
        _luminance = luminance;
        _alpha = alpha;
    }

    /// <summary>
    /// Blends from a (t = 0) to b (t = 1). Alpha blends linearly.
    /// </summary>
    public static HCLColour Lerp(Color a, Color b, float t)
    {
        var from = FromRGB(a);
        var to = FromRGB(b);
        t = Mathf.Clamp01(t);

        // A grey has no hue of its own, so it takes the other colour's and only chroma changes.
        float fromHue = from._chroma < 0.0001f ? to._hue : from._hue;
        float toHue = to._chroma < 0.0001f ? fromHue : to._hue;
        float hueStep = Mathf.Repeat(toHue - fromHue + 180f, 360f) - 180f;

        return new HCLColour(
            Mathf.Repeat(fromHue + hueStep * t, 360f),
            Mathf.Lerp(from._chroma, to._chroma, t),
            Mathf.Lerp(from._luminance, to._luminance, t),
            Mathf.Lerp(from._alpha, to._alpha, t));
    }

    /// <summary>
    /// Back to an sRGB colour. Parts outside the RGB range are clamped to 0..1.
    /// </summary>
    public Color ToRGB()
    {
        float hueRadians = _hue * Mathf.Deg2Rad;
        float labA = _chroma * Mathf.Cos(hueRadians);
        float labB = _chroma * Mathf.Sin(hueRadians);

        float fy = (_luminance + 16f) / 116f;
        float fx = fy + labA / 500f;
        float fz = fy - labB / 200f;

        float x = WhiteX * LabInverse(fx);
        float y = WhiteY * LabInverse(fy);
        float z = WhiteZ * LabInverse(fz);

        float r = 3.2404542f * x - 1.5371385f * y - 0.4985314f * z;
        float g = -0.9692660f * x + 1.8760108f * y + 0.0415560f * z;
        float b = 0.0556434f * x - 0.2040259f * y + 1.0572252f * z;

        return new Color(ToGamma(r), ToGamma(g), ToGamma(b), _alpha);
    }

    private static HCLColour FromRGB(Color colour)
    {
        float r = ToLinear(colour.r);
        float g = ToLinear(colour.g);
        float b = ToLinear(colour.b);

        float x = 0.4124564f * r + 0.3575761f * g + 0.1804375f * b;
        float y = 0.2126729f * r + 0.7151522f * g + 0.0721750f * b;
        float z = 0.0193339f * r + 0.1191920f * g + 0.9503041f * b;

        float fx = LabForward(x / WhiteX);
        float fy = LabForward(y / WhiteY);
        float fz = LabForward(z / WhiteZ);

        float luminance = 116f * fy - 16f;
        float labA = 500f * (fx - fy);
        float labB = 200f * (fy - fz);

        float chroma = Mathf.Sqrt(labA * labA + labB * labB);
        float hue = Mathf.Repeat(Mathf.Atan2(labB, labA) * Mathf.Rad2Deg, 360f);

        return new HCLColour(hue, chroma, luminance, colour.a);
    }

    private static float LabForward(float t)
    {
        return t > Delta * Delta * Delta ? Mathf.Pow(t, 1f / 3f) : t / (3f * Delta * Delta) + 4f / 29f;
    }

    private static float LabInverse(float t)
    {
        return t > Delta ? t * t * t : 3f * Delta * Delta * (t - 4f / 29f);
    }

    private static float ToLinear(float channel)
    {
        return channel <= 0.04045f ? channel / 12.92f : Mathf.Pow((channel + 0.055f) / 1.055f, 2.4f);
    }

    private static float ToGamma(float channel)
    {
        float gamma = channel <= 0.0031308f ? channel * 12.92f : 1.055f * Mathf.Pow(channel, 1f / 2.4f) - 0.055f;
        return Mathf.Clamp01(gamma);
    }
}
