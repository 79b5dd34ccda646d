/*
 * Collects named measurements in profile units and prints them to the console at a fixed frame
 * interval. createInstance hooks the single profiler into Stage.enterFrameEvent, while createUnit
 * adds units to a static list even when no profiler exists. Every updateInterval frames, the
 * report lists each unit's name and data, then resets each unit for the next interval.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RallaTo.Common.Utils;
using RallaTo.Display;

namespace RallaTo.Profiler
{
	public class ActionProfiler
	{
		private static ActionProfiler _instance;
		private static readonly List<ProfileUnit> _profilers = new List<ProfileUnit>();

		public static bool isActive { get { return _instance != null; } }

		private const int DATA_SIZE = 4094;
		/// <summary>
		/// Capacity and maximum capacity are both DATA_SIZE, so the whole report must fit in 4094
		/// characters.
		/// </summary>
		private readonly StringBuilder _stringBuilder = new StringBuilder(DATA_SIZE, DATA_SIZE);
		private readonly char[] _buffer = new char[DATA_SIZE];

		private static int _updateIterval = 60;
		public static int updateInterval
		{
			get { return _updateIterval; }
			// Clamped so the interval is never less than one frame.
			set { _updateIterval = Math.Max(value, 1); }
		}
		private int _frameCounter;
		

		public ActionProfiler()
		{
		}

		public static void createInstance()
		{
			if (_instance != null)
				throw new Exception("Profiler instance is already created");

			_instance = new ActionProfiler();
			_instance.initialize();
		}

		public static T createUnit<T>(string name) where T : ProfileUnit, new()
		{
			var profiler = new T();
			profiler.name = name;
			
			_profilers.Add(profiler);
			profiler.reset();
			return profiler;
		}

		private void initialize()
		{
			Stage.enterFrameEvent += onEnterFrame;
		}
		
		private void onEnterFrame()
		{
			// With the default of 60, the report prints on the 60th frame after the previous one.
			if (++_frameCounter < _updateIterval)
				return;
			_frameCounter = 0;
			
			_stringBuilder.Clear();
			foreach (var profiler in _profilers)
			{
				_stringBuilder.Append('\n').Append(profiler.name).Append(": ");
				profiler.buildData(_stringBuilder);
				profiler.reset();
			}

			// The report is copied into the reused char buffer before it is written out.
			var length = Math.Min(_stringBuilder.Length, _buffer.Length);
			_stringBuilder.CopyTo(0, _buffer, 0, length);
			Console.WriteLine(_buffer, 0, length);
		}
	}

	internal class AvgProfileUnit : ProfileUnit
	{
		private float _min;
		private float _max;
		private float _sum;
		private uint _count;
		
		public void addValue(float value)
		{
			_sum += value;
			++_count;

			// The first value after a reset seeds min and max, so reset does not need to clear
			// them.
			if (_count == 1)
			{
				_min = value;
				_max = value;
			}
			else
			{
				_min = value < _min ? value : _min;
				_max = value > _max ? value : _max;
			}
		}
		
		public override void buildData(StringBuilder builder)
		{
			// Writes nothing when there are no values; values 2 and 4 give an average of 3 with a
			// range of 2..4.
			if (_count == 0) return;
			var avg = _sum / _count;
				
			builder.AppendNum(avg,  5).Append(", ")
				.Append('(').AppendNum(_min, 5).Append("..")
				.AppendNum( _max, 5).Append(')');
		}

		public override void reset()
		{
			_sum = 0;
			_count = 0;
		}
	}

	public abstract class ProfileUnit
	{
		public string name { get; set; }
		
		public abstract void buildData(StringBuilder builder);
		public abstract void reset();
	}

	internal class SumProfileUnit : ProfileUnit
	{
		private float _sum;
		private int _count;
		
		public void addValue(float value)
		{
			_sum += value;
			_count++;
		}
		
		public override void buildData(StringBuilder builder)
		{
			// An empty unit prints 0; otherwise it prints the sum followed by the value count in
			// parentheses.
			if (_count == 0)
				builder.Append('0');
			else
			{
				builder.AppendNum(_sum, 5).Append(' ').Append('(')
					.AppendNum(_count).Append(')');
			}
		}

		public override void reset()
		{
			_sum = 0;
			_count = 0;
		}
	}
}
