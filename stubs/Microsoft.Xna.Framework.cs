// Stand-in for XNA and its Silverlight interop (Microsoft.Xna.Framework, .Graphics, .Content): only
// the members that MobileGame and the example call. It draws nothing: the device keeps what was drawn
// in the frame, by texture name and place, for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public struct Color
    {
        private readonly uint packedValue;

        private Color(uint packedValue)
        {
            this.packedValue = packedValue;
        }

        public static Color Black
        {
            get { return new Color(0xFF000000); }
        }

        public static Color White
        {
            get { return new Color(0xFFFFFFFF); }
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            // Writes "X,Y WxH", and the tests' expected places rely on that form. XNA's
            // Rectangle.ToString writes "{X:.. Y:.. Width:.. Height:..}" instead.
            return X + "," + Y + " " + Width + "x" + Height;
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public static Vector2 Zero
        {
            get { return new Vector2(); }
        }

        public override string ToString()
        {
            // Writes "X,Y", unlike XNA's "{X:.. Y:..}".
            return X + "," + Y;
        }
    }

    public static class FrameworkDispatcher
    {
        /// <summary>
        /// Pumps XNA's services; none of them runs here.
        /// </summary>
        public static void Update()
        {
        }
    }

    public class GameTimerEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A timer that the host runs once a frame while it is started.
    /// </summary>
    public class GameTimer
    {
        private static readonly List<GameTimer> started = new List<GameTimer>();

        /// <summary>
        /// UpdateInterval is stored but never read: frames run only when the host calls RunFrame.
        /// XNA's GameTimer fires on its own at that interval.
        /// </summary>
        public TimeSpan UpdateInterval { get; set; }

        public event EventHandler<EventArgs> FrameAction;

        public event EventHandler<GameTimerEventArgs> Update;

        public event EventHandler<GameTimerEventArgs> Draw;

        public void Start()
        {
            if (!started.Contains(this))
            {
                started.Add(this);
            }
        }

        public void Stop()
        {
            started.Remove(this);
        }

        /// <summary>
        /// The host's call: runs one frame of every started timer, FrameAction, Update, then Draw.
        /// </summary>
        public static void RunFrame()
        {
            foreach (GameTimer timer in started.ToArray())
            {
                if (timer.FrameAction != null)
                {
                    timer.FrameAction(timer, EventArgs.Empty);
                }
                if (timer.Update != null)
                {
                    timer.Update(timer, new GameTimerEventArgs());
                }
                if (timer.Draw != null)
                {
                    timer.Draw(timer, new GameTimerEventArgs());
                }
            }
        }

        internal static void StopAll()
        {
            started.Clear();
        }
    }

    public class SharedGraphicsDeviceManager : IGraphicsDeviceService
    {
        private readonly GraphicsDevice graphicsDevice = new GraphicsDevice();

        public SharedGraphicsDeviceManager()
        {
            Current = this;
        }

        public static SharedGraphicsDeviceManager Current { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDevice; }
        }

        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class GraphicsDevice
    {
        private readonly List<string> drawn = new List<string>();

        /// <summary>
        /// What SpriteBatch drew since the last Clear: texture name and place.
        /// </summary>
        public IList<string> Drawn
        {
            get { return drawn; }
        }

        /// <summary>
        /// The color is ignored; the call only forgets what was drawn.
        /// </summary>
        public void Clear(Color color)
        {
            drawn.Clear();
        }
    }

    public static class GraphicsDeviceExtensions
    {
        /// <summary>
        /// Hands the screen between Silverlight and XNA, so what XNA drew before is gone.
        /// </summary>
        public static void SetSharingMode(this GraphicsDevice device, bool enabled)
        {
            device.Drawn.Clear();
        }
    }

    public class Texture2D
    {
        internal Texture2D(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class SpriteBatch : IDisposable
    {
        private readonly GraphicsDevice graphicsDevice;
        private bool disposed;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            this.graphicsDevice = graphicsDevice;
        }

        public void Begin()
        {
            // Only a disposed batch is refused. A second Begin without End does not throw here,
            // while XNA throws InvalidOperationException.
            if (disposed)
            {
                throw new ObjectDisposedException("SpriteBatch");
            }
        }

        public void Dispose()
        {
            disposed = true;
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            graphicsDevice.Drawn.Add(texture.Name + " at " + destinationRectangle);
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            graphicsDevice.Drawn.Add(texture.Name + " at " + position);
        }
    }

    /// <summary>
    /// Renders a Silverlight element into a texture of the given size.
    /// </summary>
    public class UIElementRenderer
    {
        private readonly Texture2D texture;

        public UIElementRenderer(UIElement rootElement, int textureWidth, int textureHeight)
        {
            texture = new Texture2D(rootElement.GetType().Name + " " + textureWidth + "x" + textureHeight);
        }

        public Texture2D Texture
        {
            get { return texture; }
        }

        /// <summary>
        /// Renders nothing; the texture carries only the element's type name and size.
        /// </summary>
        public void Render()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }

    public class ContentManager
    {
        private readonly IServiceProvider serviceProvider;
        private readonly string rootDirectory;

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            this.serviceProvider = serviceProvider;
            this.rootDirectory = rootDirectory;
        }

        /// <summary>
        /// Loads the texture &lt;app folder&gt;/&lt;root&gt;/&lt;assetName&gt;.png.
        /// </summary>
        public T Load<T>(string assetName)
        {
            if (serviceProvider.GetService(typeof(IGraphicsDeviceService)) == null)
            {
                throw new InvalidOperationException("No Graphics Device Service");
            }
            // Reads no data: it only checks that the .png exists, whereas XNA loads .xnb files. A
            // Texture2D is returned for any T, so asking for another T fails the cast.
            string path = Path.Combine(AppContext.BaseDirectory, rootDirectory, assetName + ".png");
            if (!File.Exists(path))
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            }
            return (T)(object)new Texture2D(assetName);
        }
    }
}

// These namespaces are named by a using directive only.
namespace Microsoft.Xna.Framework.Media
{
    internal class MediaPlayer
    {
    }
}

namespace Microsoft.Xna.Framework.Input.Touch
{
    internal class TouchPanel
    {
    }
}
