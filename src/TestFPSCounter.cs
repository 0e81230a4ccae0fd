/*
 * Shows a development-only overlay of frame rate and memory figures in a GUIText. Update counts
 * frames and sums timeScale/deltaTime; every updateInterval seconds it writes the average, and if
 * memory display is on, appends current memory sizes with the highest values seen in the last
 * record window. Both display toggles zero the timer for an immediate refresh and move the text
 * depending on whether FPS is shown alone. Without GameSystemBase.DevelopFlag the object destroys
 * itself.
 */
using UnityEngine;

public class TestFPSCounter : MonoBehaviour
{
	public GUIText myText;							// 表示先
	public float updateInterval = 0.5f;      		// 更新間隔
	public float updateRecordInterval = 5f;

	private float accum = 0;    				// FPS計測用
	private int frames = 0;    					// 表示間隔中の計測数
	private float timeleft;    					// 更新までの時間
	private float timeleft_record;    			// 記録更新までの時間
	private bool displayedFPS = true;
	private bool displayedMemory = false;

	/// <summary>
	/// Running peaks for the current record window; every updateRecordInterval seconds they are
	/// copied to the _display fields and zeroed, so the text shows the previous window's peak.
	/// </summary>
	private int use_size_record = 0;			// 使用メモリサイズ最大記録用
	private int used_heap_record = 0;			// ヒープサイズ最大記録用
	private int mono_used_record = 0;			// モノヒープサイズ最大記録用
	private int use_size_record_display = 0;	// 使用メモリサイズ最大記録表示
	private int used_heap_record_display = 0;	// ヒープサイズ最大記録表示
	private int mono_used_record_display = 0;	// モノヒープサイズ最大記録表示
	public bool isVisible = true;

	public bool isDisplayedFPS
	{
		get
		{
			return this.displayedFPS;
		}
		set
		{
			this.displayedFPS = value;
			this.timeleft = 0;	// タイマーをリセットして即時表示に切り替え
			// FPS alone sits at (0, 0.49); any other combination, including nothing shown, uses
			// (0.25, 0.67).
			if (this.displayedFPS && !this.displayedMemory)
			{
				this.myText.transform.localPosition = new Vector3(0f, 0.49f, 0f);
			}
			else
			{
				this.myText.transform.localPosition = new Vector3(0.25f, 0.67f, 0f);
			}
		}
	}

	public bool isDisplayedMemory
	{
		get
		{
			return this.displayedMemory;
		}
		set
		{
			this.displayedMemory = value;
			this.timeleft = 0;	// タイマーをリセットして即時表示に切り替え
			if (this.displayedFPS && !this.displayedMemory)
			{
				this.myText.transform.localPosition = new Vector3(0f, 0.49f, 0f);
			}
			else
			{
				this.myText.transform.localPosition = new Vector3(0.25f, 0.67f, 0f);
			}
		}
	}

	void Start()
	{
		if (!GameSystemBase.DevelopFlag){
			GameObject.Destroy(gameObject);
			return;
		}

		this.timeleft = this.updateInterval;
		// Starting at 0 makes the first memory refresh publish the peaks at once.
		this.timeleft_record = 0;
		this.myText.transform.localPosition = new Vector3(0f, 0.49f, 0f);
		this.myText.pixelOffset = Vector2.zero;
		// Integer division: a 1080-pixel screen gives font size 33.
		this.myText.fontSize = Screen.height/32;
	}

	void Update()
	{
		if (!GameSystemBase.DevelopFlag){
			GameObject.Destroy(gameObject);
			return;
		}

		if (!this.isVisible)
		{
			// While hidden, timers and accumulators do not advance, so counting resumes where it
			// stopped.
			this.myText.text = string.Empty;
			return;
		}

		this.timeleft -= Time.deltaTime;
		this.timeleft_record -= Time.deltaTime;

		// Each frame adds its instant rate: at 60 fps with timeScale 1, 30 frames sum to 1800 and
		// the average shows 60.00.
		this.accum += (Time.timeScale/Time.deltaTime);
		this.frames++;
		if (this.timeleft <= 0.0)
		{
			// 閾値を超えたので画面に所定のフォーマットで表示

			// FPS表示
			if (this.isDisplayedFPS)
			{
				this.myText.text = (this.accum / this.frames).ToString("f2") + " fps";
			}
			else
			{
				this.myText.text = string.Empty;
			}

			// メモリ情報表示
			if (this.isDisplayedMemory)
			{
				// メモリ使用量
				int use_size = (int)(PluginUtil.GetPssHeapTotalSize() / 1048576);
				// Sizes are divided by 1048576 and truncated to whole MB.
				int free_size = (int)(PluginUtil.GetHeapAvailableSize() / 1048576);
				int heap_size = use_size + free_size; 
				// E.g. 300 used and 700 free give 0.3, shown as 30.0%.
				float use_rate = (float)use_size/(float)heap_size;

				// システムから搭載量
				int sys_mem = SystemInfo.systemMemorySize;

				// uload
				int used_heap = (int)UnityEngine.Profiler.usedHeapSize/1048576;
				int mono_heap = (int)UnityEngine.Profiler.GetMonoHeapSize()/1048576;
				int mono_used = (int)UnityEngine.Profiler.GetMonoUsedSize()/1048576;

				// 使用メモリ最大値記録
				if (this.use_size_record < use_size)
				{
					this.use_size_record = use_size;
				}
				if (this.used_heap_record < used_heap)
				{
					this.used_heap_record = used_heap;
				}
				if (this.mono_used_record < mono_used)
				{
					this.mono_used_record = mono_used;
				}

				// 更新タイミングが来たら表示を更新
				if (this.timeleft_record <= 0)
				{
					// 最大使用量を表示へ転写
					this.use_size_record_display = this.use_size_record;
					this.used_heap_record_display = this.used_heap_record;
					this.mono_used_record_display = this.mono_used_record;

					// 記録を初期化
					this.use_size_record = 0;
					this.used_heap_record = 0;
					this.mono_used_record = 0;

					// 次の記録タイマーをセット
					this.timeleft_record = this.updateRecordInterval;
				}
				
				// 表示
				this.myText.text += "\nuse:"+string.Format("{0:N0}",use_size)+" MB["+this.use_size_record_display+"MB]";
				// Memory lines are appended to the FPS text, which is empty when FPS display is
				// off.
				this.myText.text += "\nfree:"+string.Format("{0:N0}",free_size)+" MB";
				this.myText.text += "\nmemory:"+string.Format("{0:P1}",use_rate);
				this.myText.text += "\nsys_mem:"+string.Format("{0:N0}",sys_mem)+" MB";
				this.myText.text += "\nused_heap:"+string.Format("{0:N0}",used_heap)+" MB["+this.used_heap_record_display+"MB]";
				this.myText.text += "\nmono_heap:"+string.Format("{0:N0}",mono_heap)+" MB";
				this.myText.text += "\nmono_used:"+string.Format("{0:N0}",mono_used)+" MB["+this.mono_used_record_display+"MB]";
			}

			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
		}
	}
}
