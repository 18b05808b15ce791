// Stand-in for the game engine's media: textures with real pixels (PNG through BigGustave),
// renderers, materials, lights, particles, sound (not heard; the calls keep their state), a
// microphone device that records silence, and a plain animator state machine.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		int w, h;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public override int width { get { return w; } }
		public override int height { get { return h; } }

		int Index(int x, int y)
		{
			x = Math.Min(Math.Max(x, 0), w - 1);
			y = Math.Min(Math.Max(y, 0), h - 1);
			return y * w + x;
		}

		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		/// <summary>Row by row from the bottom left of the block.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = pixels[(y + j) * w + x + i];
			return block;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length != blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[(y + j) * w + x + i] = colors[j * blockWidth + i];
		}

		/// <summary>The pixels are the texture here; nothing waits to be uploaded.</summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(w, h, true);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, h - 1 - y);
				}
			using (MemoryStream ms = new MemoryStream())
			{
				png.Save(ms);
				return ms.ToArray();
			}
		}

		static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

		/// <summary>Replaces size and pixels with the PNG's.</summary>
		public bool LoadImage(byte[] data)
		{
			Png png = Png.Open(data);
			w = png.Width;
			h = png.Height;
			pixels = new Color[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Pixel p = png.GetPixel(x, h - 1 - y);
					pixels[y * w + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		internal override void OnCloned(Component original)
		{
			materials = new Material[materials.Length];
			for (int i = 0; i < materials.Length; i++)
				materials[i] = new Material { mainTexture = ((Renderer)original).materials[i].mainTexture };
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startDelay;
	}

	public class AudioClip : Object
	{
		internal float[] data;
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public int samples { get { return data.Length / channels; } }
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}
	}

	/// <summary>Plays on game time: it is playing until its clip has run out, unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		bool playing;
		float startTime;
		float pausedAt;

		public float time { get { return playing ? Time.time - startTime : pausedAt; } }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || time < clip.length / Math.Abs(pitch)); }
		}

		public void Play()
		{
			startTime = Time.time - pausedAt;
			pausedAt = 0f;
			playing = true;
		}

		public void Pause()
		{
			if (!playing) return;
			pausedAt = time;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			pausedAt = 0f;
		}
	}

	/// <summary>The phone's microphone: it records silence of the asked length.</summary>
	public static class Microphone
	{
		static AudioClip recording;
		static float startTime;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
			startTime = Time.time;
			return recording;
		}

		/// <summary>The sample the recording has reached.</summary>
		public static int GetPosition(string deviceName)
		{
			if (recording == null) return 0;
			return Math.Min((int)((Time.time - startTime) * recording.frequency), recording.samples);
		}

		public static void End(string deviceName) { recording = null; }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>
	/// A plain state machine with no controller asset: a bool set true enters the state of that name;
	/// once its bool is false again the state returns to idle2 after 1 s (go_to_sleep ends in
	/// sleeping, listen in speaking, both held); Play enters a state and holds it until a bool enters
	/// another. abort_anim, stop_anim and off_speaking are the controller's ways out, back to idle2.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		string state = "idle2";
		float stateTime;
		bool held;

		internal override void OnCloned(Component original)
		{
			bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints);
		}

		void Enter(string name, bool hold)
		{
			state = name;
			stateTime = 0f;
			held = hold;
		}

		public void SetBool(string name, bool value)
		{
			bool old = GetBool(name);
			bools[name] = value;
			if (value && !old) Enter(name == "abort_anim" || name == "stop_anim" || name == "off_speaking" ? "idle2" : name, false);
		}

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}

		public void SetInteger(string name, int value) { ints[name] = value; }

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}

		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, true); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		internal override void EngineTick()
		{
			stateTime += Time.deltaTime;
			if (held || state == "idle2" || GetBool(state) || stateTime < 1f) return;
			if (state == "go_to_sleep") Enter("sleeping", true);
			else if (state == "listen") Enter("speaking", true);
			else Enter("idle2", false);
		}
	}
}
