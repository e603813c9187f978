// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX, Microsoft.DirectX.Direct3D): only the members the
// DX displays call. There is no Direct3D 9 adapter on this host, so creating a Device fails with a
// GraphicsException; the displays then report DisplayInizialize() == false and the host uses the GDI
// displays. Nothing here renders. It defines no Color/Rectangle/Point/Size/Image/Bitmap.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
    }

    /// <summary>Stream over an encoded surface (what SurfaceLoader.SaveToStream returns).</summary>
    public class GraphicsStream : MemoryStream
    {
        public GraphicsStream(byte[] data) : base(data) { }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    public class GraphicsException : ApplicationException
    {
        public GraphicsException(string message) : base(message) { }
    }

    public class InvalidCallException : GraphicsException
    {
        public InvalidCallException(string message) : base(message) { }
    }

    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum BackBufferType { Mono = 0 }
    [Flags] public enum SpriteFlags { None = 0, AlphaBlend = 0x10, ObjectSpace = 0x4 }
    public enum FontWeight { Normal = 400, Regular = 400, Bold = 700 }
    public enum CharacterSet { Default = 1 }
    public enum Precision { Default = 0 }
    public enum FontQuality { Default = 0, Proof = 2 }
    public enum PitchAndFamily { DefaultPitch = 0 }
    [Flags] public enum DrawTextFormat { None = 0, Center = 0x1, VerticalCenter = 0x4 }
    [Flags] public enum Usage { None = 0 }
    public enum Format { A8B8G8R8 = 32 }
    public enum Pool { Default = 0, Managed = 1 }
    public enum Filter { None = 1 }
    public enum ImageFileFormat { Bmp = 0, Jpg = 1, Png = 3 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public PresentInterval PresentationInterval;
    }

    public class RenderStates
    {
        public bool AntiAliasedLineEnable { get; set; }
        public bool Lighting { get; set; }
        public bool PointSpriteEnable { get; set; }
        public bool PointScaleEnable { get; set; }
    }

    public class Surface { }
    public class Texture { }

    public class Device : IDisposable
    {
        /// <summary>Always fails: this host has no Direct3D 9 adapter (the callers catch it).</summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            throw new GraphicsException("No Direct3D adapter " + adapter + " is available on this system.");
        }

        public RenderStates RenderState { get; } = new RenderStates();
        public void BeginScene() { }
        public void EndScene() { }
        /// <summary>
        /// BeginScene, EndScene, Present and both Clear overloads do nothing here, and
        /// GetBackBuffer hands back an empty Surface, whereas Direct3D renders and presents the
        /// frame.
        /// </summary>
        public void Present() { }
        public void Clear(ClearFlags flags, System.Drawing.Color color, float zdepth, int stencil) { }
        public void Clear(ClearFlags flags, System.Drawing.Color color, float zdepth, int stencil, System.Drawing.Rectangle[] regions) { }
        public Surface GetBackBuffer(int swapChain, int backBuffer, BackBufferType type) { return new Surface(); }
        public void Dispose() { }
    }

    public sealed class Line : IDisposable
    {
        public Line(Device device) { }
        public bool Antialias { get; set; }
        public void Begin() { }
        public void End() { }
        public void Draw(Vector2[] vertexList, System.Drawing.Color color) { }
        public void Dispose() { }
    }

    public sealed class Sprite : IDisposable
    {
        public Sprite(Device device) { }
        public void Begin(SpriteFlags flags) { }
        public void End() { }
        public void Draw(Texture texture, System.Drawing.Rectangle srcRectangle, Vector3 center, Vector3 position, System.Drawing.Color color) { }
        public void Dispose() { }
    }

    public sealed class Font : IDisposable
    {
        public Font(Device device, int height, int width, FontWeight weight, int miplevels, bool italic,
            CharacterSet charset, Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName)
        {
            Device = device;
        }
        public Device Device { get; }
        /// <summary>
        /// DrawText draws nothing and always returns 0 in this stub, where Direct3D returns the
        /// height of the text it drew.
        /// </summary>
        public int DrawText(Sprite sprite, string text, System.Drawing.Rectangle rect, DrawTextFormat format, System.Drawing.Color color) { return 0; }
        public void Dispose() { }
    }

    public static class TextureLoader
    {
        /// <summary>
        /// Both FromFile overloads ignore the file and every argument and return an empty Texture,
        /// where the library reads and decodes the image file.
        /// </summary>
        public static Texture FromFile(Device device, string srcFile) { return new Texture(); }
        public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage,
            Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey) { return new Texture(); }
    }

    public static class SurfaceLoader
    {
        public static GraphicsStream SaveToStream(ImageFileFormat destFormat, Surface srcSurface)
        {
            // SaveToStream always throws InvalidCallException here, where the library encodes the
            // surface into a GraphicsStream in the requested format.
            throw new InvalidCallException("No Direct3D surface to save.");
        }
    }
}
