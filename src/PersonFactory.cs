/*
 * Static table of people that Init builds from the name list, one per level, with ids starting at
 * 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Person
{
    public int id;
    public string name;
}
public class PersonFactory
{
    public static List<Person> persons = new List<Person>();
    public static List<string> names = new List<string>
    {
        "Nova",
        "Miya",
        "Heyar",
        "Tangxin",
        "Lozo",
        "Leixia"
    };

    public static void Init()
    {
        // Config.LevelNum must not exceed the six names, and calling Init twice appends
        // duplicates.
        for (int i = 0; i < Config.LevelNum; i++)
        {
            Person p = new Person();
            p.id = i + 1;
            p.name = names[i];
            persons.Add(p);
        }
    }

    public static Person GetPerson(int id)
    {
        // Ids are 1-based, so id 1 returns the first person.
        return persons[id - 1];
    }
}
