// Stand-in for the Unity engine: resources, textures, sounds and movies. Pictures are decoded by
// StbImageSharp, the lengths of sounds and movies read by TagLibSharp; time is the player's game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Assets/Resources/PATH with .png or .jpg, .wav or .ogg, or .ogv; null when there is no such file.
		public static Object Load(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				return null;
			}
			string file = Path.GetFullPath(Path.Combine("Assets", "Resources", path));
			if (cache.TryGetValue(file, out Object found)) {
				return found;
			}
			string picture = Existing(file, ".png", ".jpg");
			string sound = Existing(file, ".wav", ".ogg");
			string movie = Existing(file, ".ogv");
			Object loaded = null;
			if (picture != null) {
				loaded = Texture2D.FromFile(picture, path);
			} else if (sound != null) {
				loaded = new AudioClip(path, Length(sound));
			} else if (movie != null) {
				loaded = new MovieTexture(path, Length(movie));
			}
			cache[file] = loaded;
			return loaded;
		}

		static string Existing(string file, params string[] extensions)
		{
			return extensions.Select(e => file + e).FirstOrDefault(File.Exists);
		}

		static float Length(string file)
		{
			using (TagLib.File media = TagLib.File.Create(file)) {
				return (float)media.Properties.Duration.TotalSeconds;
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }

		public Texture()
		{
			name = string.Empty;
		}
	}

	public class Texture2D : Texture
	{
		// Rows from the bottom, as in Unity.
		Color[] _pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		internal static Texture2D FromFile(string file, string name)
		{
			ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
			Texture2D t = new Texture2D(image.Width, image.Height);
			t.name = name;
			for (int y = 0; y < image.Height; y++) {
				for (int x = 0; x < image.Width; x++) {
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					t._pixels[y * image.Width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			return t;
		}

		public void SetPixel(int x, int y, Color color)
		{
			_pixels[y * width + x] = color;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != _pixels.Length) {
				throw new ArgumentException("SetPixels needs " + _pixels.Length + " colors, not " + colors.Length);
			}
			colors.CopyTo(_pixels, 0);
		}

		public Color[] GetPixels()
		{
			return (Color[])_pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy(_pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		/// <summary>
		/// Empty in this stub. In Unity, Apply uploads the changed pixels to the graphics card;
		/// here GetPixels sees each SetPixel without it.
		/// </summary>
		public void Apply()
		{
		}
	}

	// Playing over game time: from Play until the length has passed, or while it loops.
	internal class Playback
	{
		readonly Func<float> _length;
		readonly Func<bool> _loop;
		double _startedAt;
		double _pausedAt = -1;
		bool _playing;

		public Playback(Func<float> length, Func<bool> loop)
		{
			_length = length;
			_loop = loop;
		}

		public bool IsPlaying {
			get { return _playing && _pausedAt < 0 && (_loop() || Host.time - _startedAt < _length()); }
		}

		public void Play()
		{
			if (_playing && _pausedAt >= 0) {
				_startedAt += Host.time - _pausedAt;
			} else if (!IsPlaying) {
				_startedAt = Host.time;
			}
			_pausedAt = -1;
			_playing = true;
		}

		public void Pause()
		{
			if (IsPlaying) {
				_pausedAt = Host.time;
			}
		}

		public void Stop()
		{
			_playing = false;
			_pausedAt = -1;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class MovieTexture : Texture
	{
		readonly Playback _playback;

		public AudioClip audioClip { get; private set; }
		public float duration { get; private set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return _playback.IsPlaying; } }

		internal MovieTexture(string name, float duration)
		{
			_playback = new Playback(() => this.duration, () => loop);
			this.name = name;
			this.duration = duration;
			audioClip = new AudioClip(name, duration);
		}

		public void Play() { _playback.Play(); }
		public void Pause() { _playback.Pause(); }
		public void Stop() { _playback.Stop(); }
	}

	public class AudioSource : Behaviour
	{
		readonly Playback _playback;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return !destroyed && (object)clip != null && _playback.IsPlaying; } }

		public AudioSource()
		{
			_playback = new Playback(() => (object)clip == null ? 0f : clip.length, () => loop);
		}

		public void Play() { _playback.Play(); }
		public void Pause() { _playback.Pause(); }
		public void Stop() { _playback.Stop(); }

		// A one-shot plays over what is playing; there is nothing to hear here.
		public void PlayOneShot(AudioClip oneShot)
		{
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// Always true in this stub, because the file is read in the constructor. Unity's WWW loads
		/// in the background and gives false until it finishes.
		/// </summary>
		public bool isDone { get { return true; } }
		public Texture2D texture { get; private set; }

		public WWW(string url)
		{
			if (!url.StartsWith("file://")) {
				throw new NotSupportedException("WWW takes file:// URLs only: " + url);
			}
			string file = url.Substring("file://".Length);
			string resources = Application.dataPath + "/Resources/";
			if (File.Exists(file)) {
				texture = Texture2D.FromFile(file, file.StartsWith(resources) ? file.Substring(resources.Length) : file);
			}
		}

		// The file is read at once: nothing is held open.
		public void Dispose()
		{
		}
	}

	public class Material
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
	}
}
