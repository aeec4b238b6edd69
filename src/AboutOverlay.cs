/*
 * Builds the credits text once during initialization and shows it in a scrolling panel. The text
 * begins with the full version information, then a fixed sequence of section headings and credited
 * roles, each ending in a newline. The finished string goes to the label in one assignment. The
 * scroll view is then reset so the panel opens at the beginning of the new content.
 */
using System;
using Random = UnityEngine.Random;

public class AboutOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Receives the whole credits string; it must be assigned, because Initialize writes to it
    /// without a null check.
    /// </summary>
    public UILabel CreditsLabel;
    /// <summary>
    /// Scroll view holding the credits label; Initialize repositions it after the text changes.
    /// </summary>
    public UIScrollView BriefPanel;

    public override void Initialize()
    {
        // Base initialization runs before the label and panel are touched.
        base.Initialize();
        // Version information comes first, and the two newlines leave one empty line before the
        // first section heading.
        var credits = SPMConstants.FullVersionInfo() + "\n\n";
        // Each appended entry carries its own trailing newline, and an entry that is only a
        // newline puts a blank line between sections.
        credits += "DEVELOPMENT\n";
        credits += "Project Lead, Programming and Game Design: Alex Moran\n";
        credits += "3D graphics: Tomas Berro\n";
        credits += "UI, 2D graphics and animations: Karl Fenner - Dana Wells\n";
        credits += "Production Assistant: Pierre Lamont\n";
        credits += "Music and Sound Design: Marco Tellini - Felix Ortano\n";
        credits += "Mission animations: Luc Daverne - Karl Fenner - Ivan Fenner - Pierre Lamont - Alex Moran - Marco Tellini - Tomas Berro\n";
        credits += "Additional tools programming: Ramon Moran - Paul Hartley\n";
        credits += "\n";
        credits += "CONTRIBUTORS FROM THE COMMUNITY\n";
        credits += "Space-opedia: Gary T. Holm\n";
        credits += "Failures List: Pablo Ruiz Soto - Nils Berg\n";
        credits += "Ideas for Random Events: Owen Pratt\n";
        credits += "Mission Scripts Tuning: Cole Brenner - Ryan Cobb\n";
        credits += "Bug and Issues Tracking on the Forums: Ryan Cobb - Tomasz Adam Nowicki\n";
        credits += "Internal Testing: Mark Ellison, Pablo Ruiz Soto - Nils Berg - Tomasz Adam Nowicki\n";
        credits += "Translation of Soviet Audio Clips: Remi Catel, Pavel \"NorthernFox\" Orlin\n";
        credits += "LOCALISATION\n";
        credits += "French: Hugo Marnier\n";
        credits += "German: Lukas Brenneis\n";
        credits += "\n";
        credits += "NORTHSTAR VENTURES, LLC\n";
        credits += "Astronaut, Gemini XII & Apollo XI: Dr. Samuel Reed\n";
        credits += "Manager & Mission Control Director: Helen Vance\n";
        credits += "\n";
        credits += "ORBITAL PUBLISHING\n";
        credits += "CHAIRMAN\n";
        credits += "RT Hollis\n";
        credits += "\n";
        credits += "DEVELOPMENT DIRECTOR\n";
        credits += "Colin Hollis\n";
        credits += "\n";
        credits += "PRODUCER\n";
        credits += "Andras Varga\n";
        credits += "\n";
        credits += "OPERATIONS DIRECTOR\n";
        credits += "Neil Darrow\n";
        credits += "\n";
        credits += "TECHNICAL DIRECTOR\n";
        credits += "Simon Crale\n";
        credits += "\n";
        credits += "MARKETING DIRECTOR\n";
        credits += "Luca B. Ferrante\n";
        credits += "\n";
        credits += "CREATIVE DIRECTOR\n";
        credits += "Thomas Wade\n";
        credits += "\n";
        credits += "PUBLIC RELATIONS MANAGER\n";
        credits += "Matteo Rovani\n";
        credits += "\n";
        credits += "ART LEAD\n";
        credits += "Enzo Castelli\n";
        credits += "\n";
        credits += "QA & PRODUCTION ASSISANT\n";
        credits += "Daniel Ashby\n";
        credits += "Roy Palmer\n";
        credits += "\n";
        credits += "ADMINISTRATION\n";
        credits += "Glen Marsh\n";
        credits += "Amy Kroll\n";
        credits += "\n";
        credits += "CUSTOMER SUPPORT STAFF\n";
        credits += "Stefano Riva\n";
        credits += "Rui Almada\n";
        credits += "\n";
        credits += "WEB DEVELOPMENT\n";
        credits += "Oleg Tarasin\n";
        credits += "Sara Benetti\n";
        credits += "\n";
        credits += "TERRITORY MANAGERS\n";
        credits += "France: Julien Marceau\n";
        credits += "Spain: Carlos Vera Montoya\n";
        // The label is updated once, after the string is complete, not once per appended line.
        CreditsLabel.text = credits;
        // Runs after the text is set, so the panel's scroll position is reset against the new
        // content rather than kept from before.
        BriefPanel.ResetPosition();
    }
}
