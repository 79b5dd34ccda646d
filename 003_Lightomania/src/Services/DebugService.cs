/*
 * Debug helpers for memory tracking and for stepping through a fixed list of screen resolutions.
 * In DEBUG builds initialize subscribes checkMemoryLeaks to screen changes, so each new screen is
 * queued on the stage for a leak test and a memory log line. setNextDeviceType and
 * setPrevDeviceType move a wrapping index over resolutions, build a DeviceType for the chosen size
 * with createDeviceType and hand it to changeDeviceType, which first compares it with the
 * platform's current device type.
 */
using System;
using System.Diagnostics;

using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Platforms;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;

using Lightomania.UserInterface.Controls;

using Microsoft.Xna.Framework;

namespace Lightomania.Services
{
    public class DebugService
    {
        //--------------------------------------------------------------------------
        //
        //  Variables
        //
        //--------------------------------------------------------------------------

        private int _currentDeviceIndex;

        private TextLabel _resolutionLabel = new TextLabel(AppFont.FONT_20);

        //--------------------------------------------------------------------------
        //
        //  Device resolutions
        //
        //--------------------------------------------------------------------------

        public static readonly Point r480x800 = new Point(480, 800);

        public static readonly Point r480x640 = new Point(480, 640);

        public static readonly Point r480x854 = new Point(480, 854);

        public static readonly Point r540x960 = new Point(540, 960);

        public static readonly Point r600x976 = new Point(600, 976);

        public static readonly Point r600x1024 = new Point(600, 1024);


        public static readonly Point r720x1280 = new Point(720, 1280);

        public static readonly Point r768x1280 = new Point(768, 1280);

        public static readonly Point r800x1232 = new Point(800, 1232);
        public static readonly Point r800x1200 = new Point(800, 1200);

        public static readonly Point r800x1280 = new Point(800, 1280);

        public static readonly Point r1080x1920 = new Point(1080, 1920);

        public static readonly Point r1152x1536 = new Point(1152, 1536);


        public static readonly Point r1152x1920 = new Point(1152, 1920);

        public static readonly Point r1200x1920 = new Point(1200, 1920);

        public static readonly Point r1200x1824 = new Point(1200, 1824);


        public static readonly Point r1536x2048 = new Point(1536, 2048);

        public static readonly  Point r1536x2560 = new Point(1536, 2560);

        public static readonly Point r1600x2560 = new Point(1600, 2560);


        public static readonly Point rA768x1024 = new Point(768, 1024);  
        public static readonly Point rA640x960 = new Point(640, 960);  
        public static readonly Point rA640x1136 = new Point(640, 1136);  

        //--------------------------------------------------------------------------
        //
        //  Debug config
        //
        //--------------------------------------------------------------------------

        private static Logger _logger = Logger.create<DebugService>();

        private static float _maxScreenHeight = 900;

        /// <summary>
        /// Cycle order for the stepping methods, 19 entries; the wrap checks use its Length, so
        /// entries can be added or removed without touching them.
        /// </summary>
        public static readonly Point[] resolutions = {r1200x1824, r1200x1920, r480x800, r480x854,
            r540x960, r600x976, r600x1024, r720x1280, r768x1280,
            r800x1232, r800x1200, r800x1280, r1080x1920, r1152x1536, r1152x1920, r1200x1920,
            r1536x2048, r1536x2560, r1600x2560};

        public static DeviceType createDeviceType(Point appSize)
        {
            // The name encodes the size, e.g. a Point of 480 by 800 gives d_480-800, and appSize
            // keeps the size itself.
            DeviceType deviceType = new DeviceType("d_" + appSize.X + "-" + appSize.Y);
            deviceType.appSize = appSize;
            return deviceType;
        }


        //--------------------------------------------------------------------------
        //
        //  Constructor
        //
        //--------------------------------------------------------------------------

        public DebugService()
        {
        }

        //--------------------------------------------------------------------------
        //
        //  Initialization
        //
        //--------------------------------------------------------------------------

        [Conditional("DEBUG")]
        public void initialize()
        {
            // Because of the Conditional attribute, calls to initialize are removed from non-DEBUG
            // builds, so this subscription and the leak checks exist only in debug builds.
            UI.screenChangedEvent += checkMemoryLeaks;
        }

        //--------------------------------------------------------------------------
        //
        //  Event handlers
        //
        //--------------------------------------------------------------------------

        private void checkMemoryLeaks(WindowBase screen)
        {
            // The check is queued on the stage rather than run inside the screen-change event; it
            // collects and tests earlier tracked objects before adding the new screen to tracking.
            Stage.addEvent(() =>
            {
                MemoryLeakController.collectAndTest();
                MemoryLeakController.trackObject(screen);

                // Total managed heap in decimal megabytes, truncated by integer division, e.g.
                // 2,500,000 bytes logs 2; passing false means no collection is forced for this
                // reading.
                Int64 used = GC.GetTotalMemory(false) / 1000000;

                _logger.infoFormat("memory used: {0}", used);
            });
        }

        //--------------------------------------------------------------------------
        //
        //  Device type
        //
        //--------------------------------------------------------------------------

        public void changeDeviceType(DeviceType deviceType)
        {
            // Returns early when the requested type is the one the platform already reports.
            if (AppPlatform.instance.deviceType == deviceType)
            {
                return;
            }
        }

        public void setNextDeviceType()
        {
            // The index starts at 0, so the first call moves to index 1; reaching Length wraps to
            // 0, e.g. from 18 it goes to 19 and then to 0.
            _currentDeviceIndex++;
            if (_currentDeviceIndex == resolutions.Length)
            {
                _currentDeviceIndex = 0;
            }

            changeDeviceType(createDeviceType(resolutions[_currentDeviceIndex]));
        }

        public void setPrevDeviceType()
        {
            // Mirror of setNextDeviceType: going below 0 wraps to the last entry, e.g. from 0 to
            // 18.
            _currentDeviceIndex--;
            if (_currentDeviceIndex < 0)
            {
                _currentDeviceIndex = resolutions.Length - 1;
            }

            changeDeviceType(createDeviceType(resolutions[_currentDeviceIndex]));
        }
        
    }
}
