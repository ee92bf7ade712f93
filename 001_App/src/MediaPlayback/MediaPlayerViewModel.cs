/*
 * Drives a MediaElement from bindable state, with commands calling the player and keeping the
 * properties in step. A one-second timer copies the player's position into Position and latches
 * Duration once the media reports its length. Progress exposes the same position in seconds and
 * seeks when set. Start runs PlayCommand now and again 10 ms later, and Stop and the skip commands
 * reuse it. FullViewCommand moves the player's parent element into a reused FullScreenWindow and
 * back.
 */
using ViewModelSupport;
using MediaPlayerWindow;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace MediaPlayback
{
    class MediaPlayerViewModel : ViewModelBase
    {
        /// <summary>
        /// One tick rather than zero marks a length not yet known: the tick handler replaces
        /// Duration only while it is at or below this value, and Stop puts it back here.
        /// </summary>
        private readonly TimeSpan minimumDuration = TimeSpan.Zero.Add(TimeSpan.FromTicks(1));
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Its handler stops it after the first tick, so each Start yields exactly two PlayCommand
        /// runs.
        /// </summary>
        private DispatcherTimer trueStartDispatcherTimer;
        private MediaElement player;

        /// <summary>
        /// 视频播放路径
        /// </summary>
        private string _VideoSource;
        /// <summary>
        /// 总时长
        /// </summary>
        private TimeSpan _duration;
        /// <summary>
        /// 播放位置
        /// </summary>
        private TimeSpan _position;
        /// <summary>
        /// 剩余时间
        /// </summary>
        private TimeSpan _remainingTime;
        private FrameworkElement playerGrid;
        /// <summary>
        /// Created on the first full-screen request and kept, so later toggles reuse the same
        /// window.
        /// </summary>
        private FullScreenWindow fullScreenWindown;
        private double _volume;
        private bool _isPlaying;
        private bool _isMute;
        private bool _canStop;
        private bool _fullView;

        public MediaPlayerViewModel(MediaElement player)
        {
            this.player = player;
            playerGrid = player.Parent as FrameworkElement;
            Volume = 0.5;
            Duration = minimumDuration;


            dispatcherTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1),
            };
            dispatcherTimer.Tick += DispatcherTimer_Tick;

            trueStartDispatcherTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(10),
            };

            trueStartDispatcherTimer.Tick += async (o, e) =>
            {
                PlayCommand.Execute();
                trueStartDispatcherTimer.Stop();
            };


            Start();
        }

        /// <summary>
        /// With IsPlaying false and a source set, the first toggle plays and sets IsPlaying true,
        /// and the toggle 10 ms later pauses and sets it false again. With VideoSource still null,
        /// as during construction, both calls return at once.
        /// </summary>
        private void Start()
        {
            PlayCommand.Execute();

            trueStartDispatcherTimer.Start();
        }

        /// <summary>
        /// Position is written before Duration is latched, so the first tick still clamps it to one
        /// tick. For example, with the player at 3 s, Position becomes one tick, Duration then
        /// takes the real length, and the next tick stores 4 s.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            Position = player.Position;

            // NaturalDuration has no TimeSpan until the media is opened, so RemainingTime and
            // Duration stay unchanged before then.
            if (player.NaturalDuration.HasTimeSpan)
            {

                RemainingTime = player.NaturalDuration.TimeSpan - player.Position;

                if (Duration <= minimumDuration)
                {
                    Duration = player.NaturalDuration.TimeSpan;
                }
            }

        }

        /// <summary>
        /// 视频路径链接
        /// </summary>
        public string VideoSource { get { return _VideoSource; } set { SetProperty(ref _VideoSource, value); } }


        /// <summary>
        /// 视频总时长
        /// </summary>
        public TimeSpan Duration { get { return _duration; } set { SetProperty(ref _duration, value); } }

        /// <summary>
        /// 当前播放进度
        /// </summary>
        public TimeSpan Position
        {
            get { return _position; }
            set
            {
                SetProperty(ref _position, value > Duration ? Duration : value);
                OnPropertyChanged("Progress");
            }
        }
        /// <summary>
        /// 视频播放剩余时间
        /// </summary>
        public TimeSpan RemainingTime { get => _remainingTime; set { SetProperty(ref _remainingTime, value); } }


        /// <summary>
        /// Position in seconds. Setting 12.5, for example, becomes 00:00:12.5, is clamped to
        /// Duration by the Position setter, and that clamped value is written to player.Position.
        /// </summary>
        public double Progress
        {
            get { return Position.TotalSeconds; }
            set
            {
                Position = TimeSpan.FromSeconds(value);
                player.Position = Position;

                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// 打开视频或者音频
        /// </summary>
        public void Play()
        {
            // Acts only once the media is open, and unlike PlayCommand it neither toggles nor
            // checks VideoSource.
            if (player.NaturalDuration.HasTimeSpan)
            {
                player.Play();
                dispatcherTimer.Start();
                IsPlaying = true;
                CanStop = true;

            }
        }

        /// <summary>
        /// 音量
        /// </summary>
        public double Volume { get { return _volume; } set { SetProperty(ref _volume, value); } }

        /// <summary>
        /// 是否正在播放
        /// </summary>
        public bool IsPlaying { get { return _isPlaying; } set { SetProperty(ref _isPlaying, value); } }

        /// <summary>
        /// 是否静音
        /// </summary>
        public bool IsMute { get { return _isMute; } set { SetProperty(ref _isMute, value); } }
        /// <summary>
        /// 能停止
        /// </summary>
        public bool CanStop { get => _canStop; set { SetProperty(ref _canStop, value); } }

        /// <summary>
        /// MV全屏
        /// </summary>
        public bool FullView { get => _fullView; set { SetProperty(ref _fullView, value); } }

        /// <summary>
        /// 开始/暂停
        /// </summary>
        public RelayCommand PlayCommand
        {
            get
            {
                // Each read builds a new command over the same player and flags. An empty
                // VideoSource makes it a no-op; otherwise it flips between pause and play and
                // stops or starts the timer to match.
                return new RelayCommand(() =>
                {
                    if (string.IsNullOrEmpty(VideoSource))
                    {
                        return;
                    }
                    if (IsPlaying)
                    {
                        player.Pause();
                        dispatcherTimer.Stop();
                    }
                    else
                    {
                        player.Play();
                        dispatcherTimer.Start();

                    }

                    IsPlaying = !IsPlaying;
                    CanStop = true;
                });
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public RelayCommand GetStopCommand()
        {
            // Rewinds Position and player.Position to zero and resets Duration so the length is
            // latched again. Start then replays the play-then-pause pair from IsPlaying false.
            return new RelayCommand(() =>
            {
                player.Stop();
                dispatcherTimer.Stop();
                CanStop = false;
                IsPlaying = false;
                Position = TimeSpan.Zero;
                player.Position = TimeSpan.Zero;
                Duration = minimumDuration;

                Start();

            });
        }
        /// <summary>
        /// 退后
        /// </summary>
        public RelayCommand GetSkipBackwardCommand()
        {
            return new RelayCommand(() =>
            {
                // For example, at 3 s the target is -2 s, which is clamped to zero before being
                // pushed to the player.
                var needPosition = Position.Add(TimeSpan.FromSeconds(-5));
                Position = needPosition < TimeSpan.Zero ? TimeSpan.Zero : needPosition;
                player.Position = Position;

                // When paused, Start plays briefly and pauses again, so IsPlaying still ends
                // false.
                if (!IsPlaying)
                {
                    Start();
                }
            });
        }

        /// <summary>
        /// 快播
        /// </summary>
        public RelayCommand GetSkipForwardCommand()
        {
            return new RelayCommand(() =>
            {
                // Clamps at Duration, so 58 s with a 60 s Duration goes to 60 s rather than 63 s.
                var needPosition = Position.Add(TimeSpan.FromSeconds(5));
                Position = needPosition > Duration ? Duration : needPosition;
                player.Position = Position;
                if (!IsPlaying)
                {
                    Start();
                }
            });
        }

        /// <summary>
        /// 静音
        /// </summary>
        public RelayCommand MuteCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    player.IsMuted = !player.IsMuted;
                    IsMute = player.IsMuted;
                });
            }
        }

        /// <summary>
        /// 全屏
        /// </summary>
        public RelayCommand FullViewCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Set so that FullScreenWindow.OnClosing can reach this view model through the
                    // grid.
                    playerGrid.DataContext = this;
                    if (fullScreenWindown == null)
                    {
                        fullScreenWindown = new FullScreenWindow(playerGrid);
                    }

                    // The window now hosting the grid decides the direction: inside the overlay it
                    // is restored, otherwise it is moved in. FullView is set first, before
                    // ShowDialog blocks.
                    if (Window.GetWindow(playerGrid) is FullScreenWindow)
                    {
                        FullView = false;
                        fullScreenWindown.RestoreToParent();

                    }
                    else
                    {
                        FullView = true;
                        fullScreenWindown.ShowAsOverlayDialog();

                    }
                });
            }
        }
    }
}
