NH-B600 Built-in oven, 1
NH-K600 Ceramic hob, 1
NH-G450 Integrated fridge Left
NH-G450 Integrated fridge Right
NH-S600 Fully integrated dishwasher, 3
NH-D900 Cooker hood
