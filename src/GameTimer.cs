/*
 * Draws a shrinking time bar with IMGUI and measures level time from Time.timeSinceLevelLoad.
 * start marks when counting began and paused_seconds totals time spent paused, so elapsed time is
 * now minus start minus paused_seconds. SetTimeDuration sets offsetx, the width lost per second,
 * and the Toggle interval. StartTime sets isStarted, and only then does the bar shrink. Pause and
 * Resume work in pairs: each Resume adds the span since the last Pause.
 */
using UnityEngine;

public class GameTimer: MonoBehaviour
{	
				private bool isStarted;
				public bool isPaused;
				/// <summary>
				/// -1 marks a timer that has not been reset. reset replaces these values with 0 or
				/// the current level time.
				/// </summary>
				private double start = -1, startTime = -1; // seconds
				private double seconds = -1; // seconds
				private double start_paused_seconds = -1;
				private double paused_seconds = -1;
				private float timeDelay;
				Rect timebar_rect;
				float offsetx;
				
				public Texture2D texture_gameplay_timebar_clock;
				public Texture2D texture_gameplay_timebar;
				public Texture2D texture_gameplay_timerbar_back;
				
				
				void Awake()
				{
						texture_gameplay_timebar_clock = (Texture2D) Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
						texture_gameplay_timebar = (Texture2D) Resources.Load("GamePlay/timebar", typeof(Texture2D));
						texture_gameplay_timerbar_back = (Texture2D) Resources.Load("GamePlay/timebar_back", typeof(Texture2D));
						
						// Screen placement comes from Utils.getX/getY applied to design
						// coordinates, and the full bar width is the texture width scaled the same
						// way.
						timebar_rect = new Rect(
								Utils.getX(525) , 
								Utils.getY(25) , 
								Utils.getX(texture_gameplay_timebar.width), 
								Utils.getY(texture_gameplay_timebar.height)					
						);
				}

				
				public void ResetTime()
				{
						timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) ;
						start = Time.timeSinceLevelLoad;
				}
		
				void OnGUI () {
						GUI.depth = 2;
						
						DrawBackground(520, 20, texture_gameplay_timerbar_back, -5, -5);
						DrawTimeBarBackground(525 , 25, texture_gameplay_timebar, -5, -5);
						DrawBackground(445, 0, texture_gameplay_timebar_clock, -10, -10);
		
				}
		
		void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
		{
				offsetX = texture_.width *  (offsetX / 100);
				// offsetY is a percentage of the texture height, added before scaling: a height of
				// 100 with -5 draws 95.
				offsetY = texture_.height * (offsetY / 100);
				
				
				GUI.DrawTexture(new Rect(Utils.getX(x), Utils.getY(y), Utils.getX(texture_.width), Utils.getY(texture_.height + offsetY)), texture_);
		
		}
		
		void DrawTimeBarBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY)
		{
				offsetX = Utils.getX(texture_.width) * (offsetX / 100);
				offsetY = Utils.getY(texture_.height) * (offsetY / 100); 
				// While started and unpaused, width = full width minus getX(offsetx) times elapsed
				// seconds. offsetx is the width lost per second, e.g. a 200-wide texture over 60 s
				// gives about 3.33. While paused, the last width stays.
				if(!isPaused && isStarted)
						timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(offsetx) * (float)(Time.timeSinceLevelLoad - start - paused_seconds);
		
		
				GUI.DrawTexture(timebar_rect, texture_);
				
		}
		
				public void reset()
				{ 
						ResetTime();
						
						isStarted = false;
						isPaused = false;
						
						// Clears the pause bookkeeping and the Toggle baseline. ResetTime above
						// has already restored the full width.
						start_paused_seconds = 0;
						paused_seconds = 0;
						start = Time.timeSinceLevelLoad;
						startTime = 0;
				}
		
				public void StartTime()
				{
						reset();
						
						startTime = 0; 
						
						start = Time.timeSinceLevelLoad;
						
						isStarted = true;
				}
				
				
				
				public void Pause()
				{
						start_paused_seconds = Time.timeSinceLevelLoad;
						isPaused = true;
				}
				
				public void Resume()
				{ 
						isPaused = false;
						
						// Adds this pause's length to the total: paused at 40 s and resumed at 52
						// s adds 12.
						paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
				}
				
				public void SetTimeDuration(float t)
				{
						timeDelay = t;
						offsetx = texture_gameplay_timebar.width / timeDelay;
				}
		
				public void Increment(float t)
				{
						// Moving start later removes elapsed time. If start would pass the current
						// time, the timer resets, which also clears isStarted until StartTime runs
						// again.
						start += t;
						
						if(start > Time.timeSinceLevelLoad)
						{
								reset(); 
						}
				}
			
				public void Decrement(float t)
				{
						// Moving start earlier adds elapsed time. A start below 0 triggers the
						// same reset.
						start -= t;
						
						if(start < 0)
						{
								 reset();
						}
				}

				
				public int GetElapsedTime()
				{
						// While paused, returns the value cached by the last unpaused call,
						// truncated to whole seconds. Before any such call that value is -1.
						if(!isPaused)
						{
								seconds = Time.timeSinceLevelLoad - start - paused_seconds;
								return (int)seconds;
						}
						else
							   return (int)seconds;
				}
				
				
				public bool Toggle()
				{
						if(!isPaused)
						{
								seconds = (Time.timeSinceLevelLoad - start - paused_seconds);
								// Returns true once each time another timeDelay seconds pass since
								// the last true. Example: with timeDelay 10, a call at 10.2 s
								// returns true and stores 10.2, and the next true comes at 20.2 s
								// or later.
								if (seconds - startTime >= timeDelay)
								{
										startTime = seconds;
										return true;
								}
								else
								{
										return false;
								}				
						}
				else
						return false;
				}
		
		
}
