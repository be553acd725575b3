/*
 * Holds every line of the game's dialogue in one string dictionary, filled when the holder is
 * constructed. Keys follow "<name>_<start|end>_<n>". The name is the lowercased GameObject name of
 * an interactable, a room or a summary mood. n is the interactable's state as an int, or 0 and 1
 * for the morning and evening summaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueHolder
{
    /// <summary>
    /// DialogueManager copies these entries into its own lookup with lowercased keys.
    /// </summary>
    public Dictionary<string, string> AllDialogue = new Dictionary<string, string>();
    
    public DialogueHolder()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so every key added below must
        // be unique.
        LoadAllDialogue();
    }

    void LoadAllDialogue()
    {
        // Start lines are shown when the bear begins using the object, and end lines after
        // InteractTime has passed.
        AllDialogue.Add("television_start_0", "Sweet, SVU is on. I love Ice T, he's the greatest rapper of our time");
        AllDialogue.Add("television_end_0", "Welp that's enough television");

        AllDialogue.Add("intro_start_0", "I've been trying for months to get my roommate Bear to have a party.");
        AllDialogue.Add("intro_end_0", "If I could just nudge him into new things, he might feel adventurous enough throw one.");

        AllDialogue.Add("tutorial_start_0", "Bear's going to start his routine, so I've only got a few moments to work my magic.");
        AllDialogue.Add("tutorial_end_0", "Click any object to interact with it. Click arrows to change rooms.");

        AllDialogue.Add("bath_start_0", "Why would you run a bath? Some of us need to shower for work!");
        AllDialogue.Add("bath_end_0", "Who even takes a bath in the morning?");

        // The number at the end of a key follows the object's state cast to int, so a _1 line
        // applies only when the object is in the state whose value is 1. shampoo has no end_0, so
        // that lookup only logs a missing key.
        AllDialogue.Add("shampoo_start_0", "*Hums quietly to self*");
        AllDialogue.Add("shampoo_start_1", "Oh come on, you spend all that money on your artisnal shampoos and you use mine?");
        AllDialogue.Add("shampoo_end_1", "Because I'm pretty sure that bottle was full yesterday.");

        AllDialogue.Add("bespoke_start_0", "I guess you don't mind me using your shampoo since we're apparently sharing now.");
        AllDialogue.Add("bespoke_end_0", "You know, for bespoke, conflict-free, lavender shampoo this actually gives my coat a nice sheen.");

        // Room keys are read by the empty-room handler, which always looks up "<room>_end_0"
        // whatever the state.
        AllDialogue.Add("bathroom_start_0", "Without the shampoo, I feel like all I'm doing is getting wet for ten minutes.");
        AllDialogue.Add("bathroom_end_0", "Skipping a shower every now and then won’t kill me anyway.");

        // cereal follows the same pattern: state 0 has only a start line, and state 1 has both a
        // start and an end line.
        AllDialogue.Add("cereal_start_0", "*Chomp* *Chomp* *Chomp*");
        AllDialogue.Add("cereal_start_1", "Did I really finish off my cereal? I thought I just bought a new box.");
        AllDialogue.Add("cereal_end_1", "There's got to be something lying around.");

        AllDialogue.Add("toast_start_0", "I'm assuming since you just left this toast lying around you don't want it.");
        AllDialogue.Add("toast_end_0", "Either way it's mine now. It'll actually make a good road food.");

        AllDialogue.Add("eggs_start_0", "Did they make me breakfast? I guess I could try it.");
        AllDialogue.Add("eggs_end_0", "BLEH, gross. How did I forget eggs are the literal worst?");

        AllDialogue.Add("kitchen_start_0", "Ugh, I don't have time to cook something now.");
        AllDialogue.Add("kitchen_end_0", "I'll just have to pick up a snack at work.");

        // The _0 mood lines are the morning summary, picked from GameManager's Frustration and
        // Willingness. Only their _start_ entry is read by DialogueManager.
        AllDialogue.Add("frustrated_start_0", "Oh boy, off to plunge into the depths of society's stupidity.");
        AllDialogue.Add("frustrated_end_0", "I can't wait to spend all day dealing with people who I'm pretty sure install viruses for fun.");

        AllDialogue.Add("neutral_start_0", "I'm heading out to work.");
        AllDialogue.Add("neutral_end_0", "");

        AllDialogue.Add("mixed_start_0", "So remember how I was telling you about Dylan at work? I'm thinking of striking up some convo today.");
        AllDialogue.Add("mixed_end_0", "Provided I don't turn it into my usual disasterous self.");

        AllDialogue.Add("willing_start_0", "I'm thinking of talking to my boss today about that job opening.");
        AllDialogue.Add("willing_end_0", "I'm pretty sure I could get it too.");

        // svu, otter, comedy and news are separate keys, so each channel object needs the matching
        // GameObject name.
        AllDialogue.Add("svu_start_0", "Ooooohh, I forgot I was on this episode.");
        AllDialogue.Add("svu_end_0", "Wait for it, .... 'Looks like the only GOTO you'll be doing now... is to Rikers.'");

        AllDialogue.Add("otter_start_0", "What is Law & Otter? Oh well, I guess it's already playing.");
        AllDialogue.Add("otter_end_0", "Why did you never tell me about this??! Is there more?");

        AllDialogue.Add("comedy_start_0", "Oh boooy, a sitcom. This'll be great.");
        AllDialogue.Add("comedy_end_0", "If I wanted sit around and listen to people hate each other I would just move back home.");

        AllDialogue.Add("news_start_0", "Ovals of opulence? What are you, 80?");
        AllDialogue.Add("news_end_0", "There is no skill in this. It's just half an hour of fumbling and then someone 'wins'.");

        AllDialogue.Add("music_start_0", "If you want to spew your garbage into the air could you please keep it to your own room.");
        AllDialogue.Add("music_end_0", "Ugh, you've killed my whole model groove.");

        AllDialogue.Add("tool_start_0", "Alright, MG Goldron let's see what you got.");
        AllDialogue.Add("tool_end_0", "If I stay focused I could probably get the legs done by the end of the week.");

        // A second pair for tool, used when the object's state has value 1.
        AllDialogue.Add("tool_start_1", "I could've sworn I left it right...");
        AllDialogue.Add("tool_end_1", "Or maybe it's... hmmmmm.");

        AllDialogue.Add("instrument_start_0", "Oh, wow I forgot I even had brought my flute with me. I thought I'd left it at home.");
        AllDialogue.Add("instrument_end_0", "I wonder if the old pads can still work their magic.");

        // The bedroom room line, read when that room runs out of usable objects.
        AllDialogue.Add("bedroom_start_0", "Ugh, by the time I find where they buried my model it’ll be time for bed.");
        AllDialogue.Add("bedroom_end_0", "I'll just find it tomorrow.");

        // The _1 mood lines are the evening summary, chosen by the same stat comparison as the
        // morning ones.
        AllDialogue.Add("frustrated_start_1", "So I was wondering if tomorrow you could try not touching all of my stuff?");
        AllDialogue.Add("frustrated_end_1", "Thanks.");

        AllDialogue.Add("neutral_start_1", "I'm going to bed, see you tomorrow.");
        AllDialogue.Add("neutral_end_1", "");

        AllDialogue.Add("mixed_start_1", "I don’t get how you can be ‘try new things’ all the time.");
        AllDialogue.Add("mixed_end_1", "Nothing really seems better than what I've already got.");

        AllDialogue.Add("willing_start_1", "So I was thinking, you really want to have a party here right?");
        AllDialogue.Add("willing_end_1", "If you want to have it next Friday, I’ve got Saturday off so it shouldn’t be too bad.");

        // win and lose lines are keyed like the others, with suffix 0.
        AllDialogue.Add("win_start_0", "I knew that all he needed was a little push.");
        AllDialogue.Add("win_end_0", "Hopefully, it sticks around for a little.");

        AllDialogue.Add("lose_start_0", "I know I can win him over, I just to not push him too hard.");
        AllDialogue.Add("lose_end_0", "I've always got tomorrow, Bear isn't going anywhere.");
    }
}
