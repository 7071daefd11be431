/*
 * Runs one race on every render frame: CompositionTarget.Rendering calls GameLoop, which moves
 * through Start, Gaming and GameOver, and substatus counts frames inside each phase. Start builds
 * the models' sprites on its first frame and switches to Gaming at frame 60. In Gaming, the left
 * button accelerates or brakes orin, oku and each character's cart and cargo update, and score
 * grows with speed and with where orin stops. GameOver waits 60 frames, then unhooks the frame
 * handler, checks and saves the high score, and navigates the parent PageSwitcher to a GameOver
 * page. The static Instance exposes the live screen, and Update plays sounds through it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ChikenRace.Model.Characters;
using GameHelper;
using System.Reflection;
using System.Windows.Browser;
using ChikenRace.Model.Effect;

namespace ChikenRace
{
	public partial class GameScreen : UserControl
	{
		/// <summary>
		/// Set to the pointer position on each left-button press and release.
		/// </summary>
		public Point ClickPoint = new Point();			//デバッグ用
		/// <summary>
		/// Holds Clicked's value from just before the latest press or release.
		/// </summary>
		public bool LastClicked = false;
		/// <summary>
		/// True while the left button is held; Update reads it once per Gaming frame as orin's only
		/// input.
		/// </summary>
		public bool Clicked = false;
		public static GameHelper.KeyHandler keyHandler;

		//効果音
		private System.IO.Stream SoundEi;
		private System.IO.Stream SoundBosu;
		private System.IO.Stream SoundJump;
		private System.IO.Stream SoundKana;
		private System.IO.Stream SoundFall;

		private System.IO.Stream SoundSuwa;

		/// <summary>
		/// Frame budget: Update() lowers it by one each Gaming frame, and Check() ends the race
		/// when it reaches 0.
		/// </summary>
		private int time = 12000;
		/// <summary>
		/// Counts Gaming frames; Update increments it as its last step but one.
		/// </summary>
		private UInt64 frame;
		/// <summary>
		/// Set by the constructor to the screen just built.
		/// </summary>
		private static GameScreen instance;

		private System.Random random = new System.Random();


		/// <summary>
		/// GameLoop branches on this. ToBeStart, ToBeGaming and ToBeGameOver each reset substatus
		/// to 0 when they switch.
		/// </summary>
		private enum Status
		{
			Start,
			Gaming,
			GameOver,
		};

		#region メンバー変数

		public List<Model.ForeGround> InstancesForeground = new List<Model.ForeGround>();
		public List<Model.Effect.Effect> InstancesEffect = new List<Model.Effect.Effect>();
		public List<Model.Effect.Effect> InstancesEffect2Del = new List<Model.Effect.Effect>();

		public Model.Characters.Oku oku = new Model.Characters.Oku();
		public Model.Characters.Orin orin = new Model.Characters.Orin();

		public Model.Characters.Nekoguruma okuNekoguruma = new Model.Characters.Nekoguruma();
		public Model.Characters.Nekoguruma orinNekoguruma = new Model.Characters.Nekoguruma();

		public Model.Characters.Nimotsu okuNimotsu = new Model.Characters.Nimotsu();
		public Model.Characters.Nimotsu orinNimotsu = new Model.Characters.Nimotsu();

		Status status;
		/// <summary>
		/// Frame counter whose meaning depends on the phase: the setup and 60-frame wait in Start,
		/// the wait after orin stops or drops in Gaming, and the 60-frame delay in GameOver.
		/// </summary>
		int substatus = 0;

		Point LastMousePosition = new Point(0, 0);
		Point CurrentMousePosition = new Point(0, 0);

		/// <summary>
		/// Nothing in this class resets it, so the fall sound plays at most once per GameScreen.
		/// </summary>
		bool okuFallPlayed = false;

		double wind = 0;
		const double windMax = 0.7;         //風のMax値。未使用
		/// <summary>
		/// Cap on orin's speed. At acceleration 0.06 per held frame, orin goes from 0 to 6.0 in 100
		/// frames.
		/// </summary>
		public const double maxSpeed = 6.0d;
		public const double acceleration = 0.06;
		/// <summary>
		/// Position scoring gives its top band for stopping down to this X, and the zoom is centred
		/// on it.
		/// </summary>
		public const double dropLine = 99;

		//ズーム
		ScaleTransform st = new ScaleTransform();

		#endregion

		#region	内部関数

		/// <summary>
		/// Places each character with its cart and cargo at X 600, 20 left of the character: oku's
		/// row is at Y 200 and orin's at Y 300. One sprite is created per model. Children added
		/// later draw on top, so cart and then cargo draw over their character.
		/// </summary>
		private void InitializeCharacters()
		{
			oku.position.X = 620;
			oku.position.Y = 200;
			Sprite.Characters.Oku okuSprite = new Sprite.Characters.Oku(oku);
			AddCharacter(okuSprite);
			okuNekoguruma.position.X = 600;
			okuNekoguruma.position.Y = 200;
			Sprite.Characters.NekoGuruma okuNekogurumaSprite = new ChikenRace.Sprite.Characters.NekoGuruma(okuNekoguruma);
			AddCharacter(okuNekogurumaSprite);
			okuNimotsu.position.X = 600;
			okuNimotsu.position.Y = 180;
			Sprite.Characters.Nimotsu okuNimotsuSprite = new ChikenRace.Sprite.Characters.Nimotsu(okuNimotsu,Sprite.Characters.Nimotsu.Chara.oku);
			AddCharacter(okuNimotsuSprite);

			orin.position.X = 620;
			orin.position.Y = 300;
			Sprite.Characters.Orin orinSprite = new Sprite.Characters.Orin(orin);
			AddCharacter(orinSprite);
			orinNekoguruma.position.X = 600;
			orinNekoguruma.position.Y = 300;
			Sprite.Characters.NekoGuruma orinNekogurumaSprite = new ChikenRace.Sprite.Characters.NekoGuruma(orinNekoguruma);
			AddCharacter(orinNekogurumaSprite);
			orinNimotsu.position.X = 600;
			orinNimotsu.position.Y = 280;
			Sprite.Characters.Nimotsu orinNimotsuSprite = new ChikenRace.Sprite.Characters.Nimotsu(orinNimotsu,Sprite.Characters.Nimotsu.Chara.orin);
			AddCharacter(orinNimotsuSprite);
			
			//ズーム
			st.CenterX = dropLine;
			st.CenterY = 300;
			// Scaling is done about (dropLine, 300), on orin's row, which keeps that point fixed
			// on screen while zooming.
			CanvasZoom.RenderTransform = st;

			StartStoryBoard.Begin();
		}

		private void UnInitializeBall()
		{
		}

		void StartStage()
		{
			ToBeStart();
		}
		void ToBeStart()
		{
			substatus = 0;
			status = Status.Start;
		}

		void ToBeGaming()
		{
			substatus = 0;
			status = Status.Gaming;
		}

		void ToBeGameOver()
		{
			substatus = 0;
			status = Status.GameOver;
		}

		#endregion



		#region　内部関数Loop

		/// <summary>
		/// Fires once per rendered frame, at most 60 times a second given App's frame-rate cap.
		/// </summary>
		void CompositionTarget_Rendering(object sender, EventArgs e)
		{
			GameLoop();
		}

		/// <summary>
		/// Advances one Gaming frame. Orin's state machine turns the button into speed and score,
		/// every model updates, oku's followers copy its speed unless it is falling, effects
		/// update, and then the end-of-race wait and the time budget advance.
		/// </summary>
		void Update()
		{
			// firstStop waits for the first press. running accelerates while held and becomes
			// stopping on release. stopping slows to 0, then becomes laststop and scores by
			// position.
			switch (orin.Playerstatus)
			{
				case Orin.Status.firstStop:
					if (Clicked)
					{
						orin.Playerstatus = Orin.Status.running;
					}	
					break;
				case Orin.Status.running:
					if (Clicked)
					{
						// Example: from 0, 50 held frames give about 3.0; values past 6.0 are
						// clamped back to maxSpeed.
						orin.speed += acceleration;
						if (orin.speed >= maxSpeed)
						{
							orin.speed = maxSpeed;
						}
					}
					else
					{
						orin.Playerstatus = Orin.Status.stopping;
					}

					// Cart and cargo copy orin's speed only while the cart is not dropping and the
					// cargo is normal; after that, orin's speed no longer reaches them.
					if (orinNekoguruma.status != Nekoguruma.Status.dropping)
					{
						orinNekoguruma.speed = orin.speed;
					}
					if (orinNimotsu.status == Nimotsu.Status.normal)
					{
						orinNimotsu.speed = orin.speed;
					}

					//だんだんもらえる点数
					if (orin.speed >= 5)
					{
						// Speed bands are checked from the top: 5 or more earns 70 per frame,
						// above 4.5 earns 50, above 1.5 earns 30 and above 0 earns 20. For
						// example, speed 3.0 earns 30 each frame.
						score += 70;
					}
					else if (orin.speed > 4.5)
					{
						score += 50;
					}
					else if (orin.speed > 1.5)
					{
						score += 30;
					}
					else if (orin.speed > 0)
					{
						score += 20;
					}

					break;
				case Orin.Status.stopping:
					if (Clicked)
					{
						// Pressing again while stopping brakes at 0.09 per frame instead of
						// coasting at 0.042, so 6.0 stops in about 67 frames instead of about 143.
						// It also sets the cargo to isolate, which ends its speed copying.
						orin.speed -= 0.09;
						orinNimotsu.status = Nimotsu.Status.isolate;
					}
					else
					{

						orin.speed -= 0.042;
					}
					if (orin.speed <= 0)
					{
						orin.speed = 0;
						// Orin becomes laststop here, which this switch never acts on again, so
						// the position score below is added once.
						orin.Playerstatus = Orin.Status.laststop;
						//点数Join
						if (orin.position.X >= 230)
						{
							//得点なし
						}
						else
						{
							// Bands are checked from the far end: X 230 or more scores nothing, X
							// 150 falls in the band above 139 for 1000, and X 105 falls in the
							// band from dropLine 99 up for 4000. Below 99 nothing is added.
							if (orin.position.X > 199)
							{
								score += 100;
							}
							else if (orin.position.X > 179)
							{
								score += 600;
							}
							else if (orin.position.X > 159)
							{
								score += 800;
							}
							else if (orin.position.X > 139)
							{
								score += 1000;
							}
							else if (orin.position.X > 119)
							{
								score += 2000;
							}
							else if (orin.position.X >= 114)
							{
								score += 2500;
							}
							else if (orin.position.X >= 109)
							{
								score += 3000;
							}
							else if (orin.position.X >= dropLine)
							{
								score += 4000;
							}
						}
					}
					if (orinNekoguruma.status != Nekoguruma.Status.dropping)
					{
						orinNekoguruma.speed = orin.speed;
					}
					if (orinNimotsu.status == Nimotsu.Status.normal)
					{
						orinNimotsu.speed = orin.speed;
					}
					break;
				case Orin.Status.laststop:
					break;
				case Orin.Status.dropping:
					break;
			}
			// Speeds are assigned above, before these Update calls, so each model sees this
			// frame's value.
			orin.Update();
			orinNekoguruma.Update();
			orinNimotsu.Update();

			oku.Update();
			// While oku drops, its cart and cargo are forced to dropping and stop copying its
			// speed. Otherwise they follow oku's speed each frame.
			if (oku.Playerstatus == Oku.Status.dropping)
			{
				okuNekoguruma.status = Nekoguruma.Status.dropping;
				okuNimotsu.status = Nimotsu.Status.dropping;
				// Plays once, on the first frame oku is dropping.
				if (!okuFallPlayed)
				{
					okuFallPlayed = true;
					Instance.Play(SETYPE.Fall);
				}
			}
			else
			{
				okuNekoguruma.speed = oku.speed;
				okuNimotsu.speed = oku.speed;
			}
			okuNekoguruma.Update();
			okuNimotsu.Update();


			foreach (var item in InstancesEffect)
			{
				item.Update();
			}


			if (orin.Playerstatus == Orin.Status.dropping || orin.Playerstatus == Orin.Status.laststop)
			{
				// Counting starts once orin has stopped or dropped. On the 301st such frame the
				// race moves to GameOver with substatus reset to 0, and GameOver then counts it to
				// 60.
				substatus++;
				if (substatus > 300)
				{
					status = Status.GameOver;
					substatus = 0;
				}
			}

			this.frame++;
			// With a start value of 12000, the budget lasts about 200 seconds at the 60-frame cap.
			time--;
		}



		/// <summary>
		/// Runs right after Update, so time reaching 0 ends the race in the same frame.
		/// </summary>
		void Check()
		{
			if (time <= 0)
			{
				ToBeGameOver();
			}
		}

		/// <summary>
		/// Only the Gaming phase advances the models. The score and speed text is refreshed every
		/// frame in all three phases.
		/// </summary>
		void GameLoop()
		{
			if (status == Status.Gaming)
			{
				Update();
				Check();
				RemoveObjects();
			}
			else if (status == Status.GameOver)
			{
				substatus++;
				if (substatus == 60)
				{
					// Detaching first stops this screen's loop once the GameOver page is shown.
					CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
					PageSwitcher ps = Parent as PageSwitcher;
					GameOver go = new GameOver(ps);
					go.Score = score;

					//過去記録との照合
					uint currentScore = (uint)score;
					// The stored high score is text with thousands separators, as written with
					// "N0" below, so it is parsed with AllowThousands in the invariant culture.
					uint highestScore = uint.Parse(HighScore._highestScore, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
					// The comparison is strictly greater, so tying the high score is not a new
					// record.
					if (currentScore > highestScore)
					{
						// Example: a score of 123456 is stored as "123,456", which the parse above
						// reads back.
						HighScore._highestScore = string.Format("{0}", score.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
						HighScore.WriteOutHighScore();	//ハイスコアをアイソレ―ッドストレージに書き出し
						go.IsNewHighScore = true;
					}

					// All-clear is set for scores above 100000, whether or not they beat the high
					// score.
					if (score > 100000)
					{
						go.IsAllClear = true;
					}

					ps.Navigate(go);
				}
			}
			else if (status == Status.Start)
			{
				// The first Start frame creates the sprites, after InitializeComponent has built
				// the canvases in the constructor.
				if (substatus == 0)
				{
					InitializeCharacters();
				}
				substatus++;

				if (substatus == 60)
				{
					ToBeGaming();
				}
			}

			ScoreText.Text = string.Format("{0}", score.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
			// "F" uses the current culture's default number of decimal digits.
			SpeedText.Text = orin.speed.ToString("F");
		}

		#endregion


		/// <summary>
		/// KeyHandler is built on the given parent and stored in the static field, replacing any
		/// earlier one.
		/// </summary>
		public GameScreen(FrameworkElement parent)
		{
			InitializeComponent();
			keyHandler = new KeyHandler(parent);

			CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);

			instance = this;
			StartStage();
		}

		public static GameScreen Instance
		{
			get { return instance; }
		}

		public int score = 0;

		public void AddBackground(UserControl usercontrol)
		{
			BackgroundCanvas.Children.Add(usercontrol);
		}
		public void RemoveBackground(UserControl usercontrol)
		{
			BackgroundCanvas.Children.Remove(usercontrol);
		}
		public void AddForeground(UserControl usercontrol)
		{
			ForegroundCanvas.Children.Add(usercontrol);
		}

		public void AddCharacter(UserControl usercontrol)
		{
			CharactersCanvas.Children.Add(usercontrol);
		}
		public void RemoveCharacter(UserControl usercontrol)
		{
			CharactersCanvas.Children.Remove(usercontrol);
		}

		public void AddEffect(UserControl usercontrol)
		{
			EffectCanvas.Children.Add(usercontrol);
		}
		public void RemoveEffect(UserControl usercontrol)
		{
			EffectCanvas.Children.Remove(usercontrol);
		}

		/// <summary>
		/// Each value picks one of the sound streams that UserControl_Loaded loads.
		/// </summary>
		public enum SETYPE
		{
			Itai,
			Bosu,
			Jump,
			Kana,
			Suwa,
			Fall,
		}

		static private int[] timeCount = new int[]{1, 2, 1, 2, 2, 2};


		private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			ClickPoint = e.GetPosition(this);
			LastClicked = Clicked;
			Clicked = true;
		}

		private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			ClickPoint = e.GetPosition(this);
			LastClicked = Clicked;
			Clicked = false;
		}


		void RemoveObjects()
		{
		}


		
		private void UserControl_MouseMove(object sender, MouseEventArgs e)
		{
			StylusPointCollection SPC = e.StylusDevice.GetStylusPoints(this);
			// The collection holds the samples since the last event, so the last entry is the
			// newest position.
			StylusPoint stylusPoint = SPC[SPC.Count - 1];       //上記StylusPointのコレクションから、
			// 最新の座標を取得
			CurrentMousePosition.X = stylusPoint.X;
			CurrentMousePosition.Y = stylusPoint.Y;
		}

		/// <summary>
		/// Play depends on these streams, so sounds can only play after the control has loaded.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			//いろいろロードしておく
			Assembly asm = this.GetType().Assembly;
			SoundEi = asm.GetManifestResourceStream("ChikenRace.SE.itai.mp3");
			SoundBosu = asm.GetManifestResourceStream("ChikenRace.SE.bosu00.mp3");
			SoundJump = asm.GetManifestResourceStream("ChikenRace.SE.pyoro44_a.mp3");
			SoundKana = asm.GetManifestResourceStream("ChikenRace.SE.chashumen1.mp3");
			SoundSuwa = asm.GetManifestResourceStream("ChikenRace.SE.chashumen2.mp3");
			SoundFall = asm.GetManifestResourceStream("ChikenRace.SE.fall05.mp3");
		}

		public void Play(SETYPE type)
		{
			System.IO.Stream ss = null;
			switch (type)
			{
				case SETYPE.Itai:
					ss = SoundEi;
					break;
				case SETYPE.Bosu:
					ss = SoundBosu;
					break;
				case SETYPE.Jump:
					ss = SoundJump;
					break;
				case SETYPE.Kana:
					ss = SoundKana;
					break;
				case SETYPE.Suwa:
					ss = SoundSuwa;
					break;
				case SETYPE.Fall:
					ss = SoundFall;
					break;
				default:
					break;
			}
			// A new MediaElement per sound lets several effects overlap; each is removed from
			// LayoutRoot when it ends or fails.
			MediaElement me = new MediaElement();
			me.Volume = 0.3;
			me.SetSource(ss);
			me.MediaEnded += new RoutedEventHandler(me_MediaEnded);
			LayoutRoot.Children.Add(me);
			me.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(me_MediaFailed);
			me.Play();
		}

		/// <summary>
		/// A failed sound is removed as well, so MediaElements do not pile up in LayoutRoot.
		/// </summary>
		void me_MediaFailed(object sender, ExceptionRoutedEventArgs e)
		{
			LayoutRoot.Children.Remove(sender as MediaElement);
		}

		void me_MediaEnded(object sender, RoutedEventArgs e)
		{
			MediaElement me = sender as MediaElement;
			LayoutRoot.Children.Remove(me);
		}
	}
}
