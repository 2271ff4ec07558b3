Neff B1ACE4HN0B Single Oven, 1
Neff S153HAX02G Dishwasher, 3
