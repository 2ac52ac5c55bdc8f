/*
 * Highlights one of nine function buttons on the main window as the active one and restyles the
 * other eight to match the current skin. The single static method first clears any local
 * Background on all nine buttons. It then picks a branch by moduleType and, inside that, a
 * sub-branch by the static CfgHandle.SkinType, which runs from 0 to 3. In the chosen sub-branch
 * the active button gets a skin-specific down background brush, the other eight get the skin's
 * text button Style, and all nine get a Foreground. Every value is bound with
 * SetResourceReference, so brushes and styles are looked up by key in resources defined elsewhere,
 * and the buttons follow later changes to those resources. No state is kept here; the only
 * carry-over between calls is what each call leaves on the buttons themselves.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using Spire.Pdf;

namespace comet
{
    public partial class UiHelper
    {
        /// <summary>
        /// WIN supplies the nine named buttons to restyle, and moduleType selects the active one.
        /// The codes with a branch are 0, 1, 2, 5, 6, 7, 8, 10 and 11, each tied to one button. The
        /// method returns nothing; its whole effect is on the buttons' Background, Style and
        /// Foreground. Because it touches WPF elements, it has to run on the thread that owns WIN,
        /// as WPF dispatcher objects require. A null WIN makes the first ClearValue call throw a
        /// NullReferenceException before any button changes.
        /// </summary>
        public static void UpdateFuntionButtonUI(MainWindow WIN, int moduleType)
        {
            // Clearing the local Background of every button removes the down brush that an earlier
            // call gave the button that was active then. The branches below set Background only on
            // the newly active button, so without this step the old one would keep its highlighted
            // background. ClearValue removes only the local value, so each button falls back to
            // whatever its Style or the control defaults supply for Background.
            WIN.DocumentBt.ClearValue(Button.BackgroundProperty);
            WIN.BookBt.ClearValue(Button.BackgroundProperty);
            WIN.CertBt.ClearValue(Button.BackgroundProperty);
            WIN.BarQrBt.ClearValue(Button.BackgroundProperty);
            WIN.RecordBt.ClearValue(Button.BackgroundProperty);
            WIN.UdiskBt.ClearValue(Button.BackgroundProperty);
            // ShootBt is cleared like the rest even though moduleType 0 makes it the active
            // button. That branch sets its Background again right afterwards, and this
            // clear-then-set order lets one call both remove an old highlight and add a new one.
            WIN.ShootBt.ClearValue(Button.BackgroundProperty);
            WIN.OcrBt.ClearValue(Button.BackgroundProperty);
            // The buttons are addressed in this same order, DocumentBt through ContractBt, here
            // and in every block below, so the blocks can be compared line by line. In each block
            // the active button is the one line that sets BackgroundProperty instead of
            // StyleProperty.
            WIN.ContractBt.ClearValue(Button.BackgroundProperty);

            // moduleType 0 makes ShootBt the active button. ShootBt gets no Style here, only a
            // Background, so its Style stays whatever it last held, from XAML or from an earlier
            // call that set it while inactive. Negative codes match none of the branches, so they
            // clear the backgrounds and change nothing else.
            if (moduleType == 0)
            {
                // SkinType selects the family of resource keys. 0 pairs TextButtonStyle1 with the
                // A keys, 1 pairs TextButtonStyle2 with B, 2 pairs TextButtonStyle3 with C, and 3
                // pairs TextButtonStyle4 with D. A SkinType outside 0 to 3 matches no sub-branch
                // in any moduleType branch. In that case Style and Foreground keep their previous
                // values and only the background clearing above takes effect.
                if (CfgHandle.SkinType == 0)
                {
                    // Inactive buttons take the skin's text button Style by key.
                    // SetResourceReference acts like a DynamicResource: a key that cannot be found
                    // does not throw, and the property uses its default until a resource with that
                    // key appears. If the resource is replaced later, the button picks up the new
                    // one without another call.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // The active button gets the skin A down background as a local value. In WPF a
                    // local value takes precedence over the Background a Style setter supplies, so
                    // this brush shows whichever Style ShootBt carries. That local value is also
                    // the one that the clearing step at the top removes on the next call.
                    WIN.ShootBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    // Foreground is never cleared; it is set on all nine buttons in every
                    // sub-branch instead. Each assignment replaces the previous local value, which
                    // is why the clearing step only needs to cover Background.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // In skin A the active button's text uses the down text key and the other
                    // eight use the up key, so ShootBt differs from the rest in both Background
                    // and Foreground.
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    // Skin 1 has the same layout, with TextButtonStyle2 for the eight inactive
                    // buttons.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // ShootBt gets ModuleBtDownColB as its background. As in skin A it receives no
                    // Style, so an earlier TextButtonStyle2 or other Style assignment on it stays
                    // in place under this brush.
                    WIN.ShootBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    // In skin B every button, the active one included, gets the same up text key.
                    // No skin B sub-branch in any moduleType branch uses a down text key, so in
                    // this skin only the background brush marks the active button.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // ShootBt's text key here matches the other eight. By contrast, the skin A and
                    // skin D sub-branches give the active button a separate down text key.
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    // Skin 2 puts TextButtonStyle3 on the eight inactive buttons.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // ShootBt is marked with ModuleBtDownColC and keeps its existing Style.
                    WIN.ShootBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    // Skin C has a single text key, ModuleBtTitleTxtColC, used for all nine
                    // buttons in every moduleType branch. As in skin B, the active button stands
                    // out only by its background.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    // ShootBt takes the same title text key as the inactive buttons, although it
                    // is the active one.
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    // Skin 3 puts TextButtonStyle4 on the eight inactive buttons, and ShootBt gets
                    // ModuleBtDownColD.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    // Like skin A, skin D gives the active button its own text key. Eight buttons
                    // get ModuleBtTxtUpColD, and ShootBt alone gets the down key.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // Worked case: moduleType 0 with SkinType 3 leaves ShootBt with Background
                    // ModuleBtDownColD and Foreground ModuleBtTxtDownColD. Each of the other eight
                    // ends with Style TextButtonStyle4 and Foreground ModuleBtTxtUpColD.
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 1)
            {
                // moduleType 1 makes DocumentBt active. Every other button, ShootBt included, now
                // gets the skin's text button Style. This is how a ShootBt highlighted by a
                // previous moduleType 0 call returns to the inactive look: the clear at the top
                // removed its down background, and this branch gives it a Style. No line in the
                // method clears a Style, so one stays until a later call assigns another.
                if (CfgHandle.SkinType == 0)
                {
                    // DocumentBt, the active button, gets the skin A down background and no Style,
                    // so it keeps the Style it had. For example, after an earlier moduleType 0
                    // call with SkinType 0 it still carries TextButtonStyle1, now with
                    // ModuleBtDownColA as its local Background.
                    WIN.DocumentBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    // The remaining eight take TextButtonStyle1, in the fixed button order used
                    // throughout.
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    // DocumentBt gets the skin A down text key and the other eight the up key,
                    // matching the Background split above.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // ShootBt's text returns to the up key here. This replaces the down key that a
                    // preceding moduleType 0 call with SkinType 0 had set on it.
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    // In skin B, DocumentBt gets ModuleBtDownColB and the other eight take
                    // TextButtonStyle2.
                    WIN.DocumentBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    // DocumentBt shares ModuleBtTxtUpColB with the rest, as the active button does
                    // in every skin B sub-branch.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    // In skin C, DocumentBt gets ModuleBtDownColC and the other eight take
                    // TextButtonStyle3.
                    WIN.DocumentBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    // All nine buttons get the single skin C title text key.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    // In skin D, DocumentBt gets ModuleBtDownColD and the other eight take
                    // TextButtonStyle4.
                    WIN.DocumentBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    // Only DocumentBt gets the skin D down text key. The next eight lines put the
                    // up key back on every other button, including whichever button was active
                    // before this call.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 2)
            {
                // moduleType 2 makes BookBt active. The codes 3 and 4 lie between this branch and
                // the next handled value, 5, and have no branch. A call with either one clears all
                // nine backgrounds and leaves every Style and Foreground as the previous call set
                // it.
                if (CfgHandle.SkinType == 0)
                {
                    // DocumentBt, the active button in the previous branch, now takes
                    // TextButtonStyle1 like any other inactive button.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // BookBt's skin A down background is the only Background set in this
                    // sub-branch. It is therefore the only local Background that the next call's
                    // clearing step has to remove.
                    WIN.BookBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // BookBt alone gets the down text key for skin A; the eight lines around it
                    // use the up key.
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    // In skin B, BookBt gets ModuleBtDownColB and the other eight take
                    // TextButtonStyle2.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    // All nine buttons share ModuleBtTxtUpColB, so BookBt's text looks the same as
                    // the rest.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    // In skin C, BookBt gets ModuleBtDownColC and the other eight take
                    // TextButtonStyle3.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    // All nine buttons use the skin C title text key.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    // In skin D, BookBt gets ModuleBtDownColD and the other eight take
                    // TextButtonStyle4.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // BookBt gets ModuleBtTxtDownColD and the rest get the up key, the same
                    // pattern as skin D in the other branches.
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 5)
            {
                // moduleType 5 marks CertBt pressed. The other eight take the skin's text button
                // Style.
                if (CfgHandle.SkinType == 0)
                {
                    // CertBt is third in the fixed order, so its Background line sits between
                    // BookBt's and BarQrBt's Style lines. The position of that line moves from
                    // branch to branch while the order of the list stays the same.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // Worked case: moduleType 5 with SkinType 0 gives CertBt Background
                    // ModuleBtDownColA and Foreground ModuleBtTxtDownColA. DocumentBt, BookBt,
                    // BarQrBt, RecordBt, UdiskBt, ShootBt, OcrBt and ContractBt each end with
                    // TextButtonStyle1 and ModuleBtTxtUpColA.
                    WIN.CertBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // CertBt gets the skin A down text key, matching its down background.
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, CertBt gets ModuleBtDownColB, and the other eight take
                    // TextButtonStyle2 around it.
                    WIN.CertBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // CertBt gets ModuleBtTxtUpColB like the others, so in skin B its background
                    // brush is the only visible sign that it is active.
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, CertBt gets ModuleBtDownColC; the other eight take
                    // TextButtonStyle3.
                    WIN.CertBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    // All nine buttons share the skin C title text key.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, CertBt gets ModuleBtDownColD; the other eight take
                    // TextButtonStyle4.
                    WIN.CertBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // CertBt alone gets the skin D down text key, and the other eight keep the up
                    // key.
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 8)
            {
                // moduleType 8 marks BarQrBt pressed. This branch comes before 6 and 7; the values
                // are exclusive, so the order of the branches does not change the result.
                if (CfgHandle.SkinType == 0)
                {
                    // In skin A, BarQrBt, fourth in the fixed order, is the one button given a
                    // Background instead of a Style. The three buttons before it and the five
                    // after it take TextButtonStyle1.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // BarQrBt's down brush becomes its local Background. Any Style it received
                    // while inactive in an earlier call stays beneath this brush.
                    WIN.BarQrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // BarQrBt gets the skin A down text key; the other eight lines use the up key.
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, BarQrBt gets ModuleBtDownColB, and TextButtonStyle2 goes to the
                    // other eight.
                    WIN.BarQrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // BarQrBt keeps the shared skin B up text key, the same as its neighbours.
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, BarQrBt gets ModuleBtDownColC; the other eight take
                    // TextButtonStyle3.
                    WIN.BarQrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    // All nine buttons use the skin C title text key.
                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, BarQrBt gets ModuleBtDownColD; the other eight take
                    // TextButtonStyle4.
                    WIN.BarQrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // BarQrBt gets ModuleBtTxtDownColD, the only down text key in this sub-branch.
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 6)
            {
                // moduleType 6 marks RecordBt pressed. The other eight take the skin's text button
                // Style.
                if (CfgHandle.SkinType == 0)
                {
                    // Worked sequence: after a moduleType 8 call with SkinType 0, BarQrBt holds
                    // ModuleBtDownColA. A following moduleType 6 call first clears that background
                    // at the top of the method, then gives BarQrBt TextButtonStyle1 here and
                    // RecordBt the down background. In any handled branch with a SkinType from 0
                    // to 3, exactly one button ends the call with a local Background.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // RecordBt's down brush for skin A is set where its Style line would otherwise
                    // be.
                    WIN.RecordBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // RecordBt gets the skin A down text key, and the other eight get the up key.
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, RecordBt gets ModuleBtDownColB; the other eight take
                    // TextButtonStyle2.
                    WIN.RecordBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // RecordBt shares ModuleBtTxtUpColB with the others.
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, RecordBt gets ModuleBtDownColC; the other eight take
                    // TextButtonStyle3.
                    WIN.RecordBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    // All nine buttons use the skin C title text key.
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, RecordBt gets ModuleBtDownColD; the other eight take
                    // TextButtonStyle4.
                    WIN.RecordBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // RecordBt gets ModuleBtTxtDownColD. The other eight, including a button that
                    // was active in the previous call, go back to the up key.
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 7)
            {
                // moduleType 7 marks UdiskBt pressed. The other eight take the skin's text button
                // Style.
                if (CfgHandle.SkinType == 0)
                {
                    // UdiskBt is sixth in the fixed order, so in skin A the five buttons before it
                    // and the three after it take TextButtonStyle1.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // UdiskBt's local Background becomes the skin A down brush, and it keeps the
                    // Style it already had.
                    WIN.UdiskBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // UdiskBt gets the skin A down text key; the rest get the up key.
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, UdiskBt gets ModuleBtDownColB; the other eight take
                    // TextButtonStyle2.
                    WIN.UdiskBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // UdiskBt's text uses the shared skin B up key.
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, UdiskBt gets ModuleBtDownColC; the other eight take
                    // TextButtonStyle3.
                    WIN.UdiskBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    // All nine buttons use the skin C title text key.
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, UdiskBt gets ModuleBtDownColD; the other eight take
                    // TextButtonStyle4.
                    WIN.UdiskBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // UdiskBt alone gets the skin D down text key.
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 10)
            {
                // moduleType 10 marks OcrBt pressed. The other eight take the skin's text button
                // Style.
                if (CfgHandle.SkinType == 0)
                {
                    // OcrBt is eighth in the fixed order, and in skin A every other button takes
                    // TextButtonStyle1. The code 9, between 8 and 10, has no branch. A call with 9
                    // clears all backgrounds and leaves Styles and Foregrounds as they were.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // OcrBt's down brush for skin A becomes its local Background.
                    WIN.OcrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // OcrBt gets the skin A down text key; the other eight get the up key.
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, OcrBt gets ModuleBtDownColB; the other eight take
                    // TextButtonStyle2.
                    WIN.OcrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // OcrBt shares the skin B up text key with the others.
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, OcrBt gets ModuleBtDownColC; the other eight take
                    // TextButtonStyle3.
                    WIN.OcrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    // All nine buttons use the skin C title text key.
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, OcrBt gets ModuleBtDownColD; the other eight take
                    // TextButtonStyle4.
                    WIN.OcrBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");
                    WIN.ContractBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // OcrBt gets ModuleBtTxtDownColD; every other button gets the up key.
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                }
            }
            else if (moduleType == 11)
            {
                // moduleType 11 marks ContractBt pressed. It is the highest value handled; anything
                // above it falls through with only the backgrounds cleared.
                if (CfgHandle.SkinType == 0)
                {
                    // ContractBt is last in the fixed order, so in skin A the first eight buttons
                    // all take TextButtonStyle1 and the block ends with the Background line.
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle1");
                    // ContractBt gets the skin A down brush as its local Background and keeps its
                    // existing Style.
                    WIN.ContractBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColA");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColA");
                    // ContractBt gets the skin A down text key; the eight lines above give the
                    // rest the up key.
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle2");
                    // In skin B, ContractBt gets ModuleBtDownColB after the eight TextButtonStyle2
                    // assignments.
                    WIN.ContractBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColB");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                    // ContractBt shares the skin B up text key, like the active button in every
                    // skin B sub-branch.
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle3");
                    // In skin C, ContractBt gets ModuleBtDownColC after the eight TextButtonStyle3
                    // assignments.
                    WIN.ContractBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColC");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                    // All nine buttons use the skin C title text key.
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTitleTxtColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    WIN.DocumentBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BookBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.CertBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.BarQrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.RecordBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.UdiskBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.ShootBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    WIN.OcrBt.SetResourceReference(Button.StyleProperty, "TextButtonStyle4");
                    // In skin D, ContractBt gets ModuleBtDownColD after the eight TextButtonStyle4
                    // assignments.
                    WIN.ContractBt.SetResourceReference(Button.BackgroundProperty, "ModuleBtDownColD");

                    WIN.DocumentBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BookBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.CertBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.BarQrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.RecordBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.UdiskBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.ShootBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    WIN.OcrBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtUpColD");
                    // ContractBt gets ModuleBtTxtDownColD, the last assignment the method makes.
                    // Worked case: moduleType 11 with SkinType 3 leaves ContractBt with
                    // ModuleBtDownColD and ModuleBtTxtDownColD, and the other eight with
                    // TextButtonStyle4 and ModuleBtTxtUpColD.
                    WIN.ContractBt.SetResourceReference(Button.ForegroundProperty, "ModuleBtTxtDownColD");
                }
            }
        }
    }
}
