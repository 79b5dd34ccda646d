/*
 * Shows a button imaged for the current language. Each click moves to another language, chosen by
 * ArrayUtil.nextIndex, in the bundle's list, switches the message bundle to it, stores the new
 * index in appData, and swaps the button image to that language's resource.
 */
using System;
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using RallaTo.Display.Utils;
using Lightomania.Data.Localization;
using RallaTo.Common.Utils;
using Lightomania.Utils;

namespace Lightomania.UserInterface.Controls
{
    internal class ChangeLanguageButton : AppControl
    {
        private SpriteButton _button;

        public ChangeLanguageButton()
        {
            construct();
        }

        private void construct()
        {
            LanguagesData l = LanguagesData.getEntry(appData.messageBundle.langId);
            _button = new SpriteButton(l.mainMenuButtonResource);
            _button.setClickHandler(onButtonClick);
            _button.parent = this;
        }

        private void onButtonClick()
        {
            var availableLangs = appData.messageBundle.availableLangs;
            // If the current id is not found, the search falls back to index 0.
            int currentLangIndex = 0;
            for (int i = 0; i < availableLangs.Length; i++)
            {
               if (availableLangs[i] == appData.messageBundle.langId)
               {
                   currentLangIndex = i;
               }
            }


            // The next language comes from ArrayUtil.nextIndex, applied to the current index.
            int nextLangIndex = ArrayUtil.nextIndex(availableLangs, currentLangIndex);
            String nextLangId = availableLangs[nextLangIndex];

            appData.messageBundle.langId = nextLangId;
            // What is stored here is the array index, not the language id.
            appData.userSelectedLang = nextLangIndex;

            var l = LanguagesData.getEntry(appData.messageBundle.langId);
            
            // The button image is re-read from the new language's entry, so it keeps showing the
            // current language.
            _button.resource = l.mainMenuButtonResource;
        }
    }
}
